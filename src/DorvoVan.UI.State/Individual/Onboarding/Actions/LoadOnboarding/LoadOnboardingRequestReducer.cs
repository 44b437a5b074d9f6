/*
 * Sets the onboarding state to Loading when a load is requested; LoadOnboardingReducer sets it to
 * Loaded once steps arrive.
 */
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Actions.LoadOnboarding;

using Fluxor;

using Store;

public class LoadOnboardingRequestReducer : Reducer<OnboardingState, LoadOnboardingRequestAction>
{
    public override OnboardingState Reduce(OnboardingState state, LoadOnboardingRequestAction action) =>
        state with { LoadingValue = LoadingValue.Loading };
}
