/*
 * Turns a LoadOnboardingRequestAction into a LoadOnboardingAction: it gets the step list for the
 * requested partner, drops the Email step when the user's claims show a verified email, and
 * dispatches the result with the requested initial step. The work is synchronous, so it returns an
 * already completed task.
 */
using System.Linq;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Actions.LoadOnboarding;

using Fluxor;

using UI.Infrastructure.Security.Abstractions;

using Onboarding.Enums;

using Partner.Abstractions;

using Store;

using System.Collections.Immutable;

using User.Core.Store;

public class LoadOnboardingEffect : Effect<LoadOnboardingRequestAction>
{
    private IState<UserState> _userState;
    private IPartnerStrategy _partnerStrategy;
    private IUserIdentityResolver _identityResolver;

    public LoadOnboardingEffect(
        IState<UserState> userState,
        IPartnerStrategy partnerStrategy,
        IUserIdentityResolver identityResolver)
    {
        _userState = userState;
        _partnerStrategy = partnerStrategy;
        _identityResolver = identityResolver;
    }

    public override Task HandleAsync(LoadOnboardingRequestAction action, IDispatcher dispatcher)
    {
        var hasVerifiedEmail = _identityResolver.HasVerifiedEmail(_userState.Value.Claims);
        IEnumerable<StepType> stepsToExclude = Array.Empty<StepType>();

        // Example: partner steps [Email, A, B] with a verified email become [A, B]; without one
        // all three stay.
        if (hasVerifiedEmail)
        {
            stepsToExclude = stepsToExclude.Append(StepType.Email);
        }

        var partnerState = _partnerStrategy.Resolve(action.Partner);
        var unfilteredSteps = partnerState.Steps();
        var filteredSteps =
            ImmutableList.ToImmutableList(unfilteredSteps.Where(step => !stepsToExclude.Contains(step.Type)));

        var loadAction = new LoadOnboardingAction()
        {
            Steps = filteredSteps,
            InitialStep = action.InitialStep
        };
        // If InitialStep was the excluded Email step, LoadOnboardingReducer falls back to the
        // first remaining step.
        dispatcher.Dispatch(loadAction);
        return Task.CompletedTask;
    }
}
