/*
 * Runs the Voyager partner step of onboarding. It finds the user's Voyager account and links it
 * using the last four phone digits and the ZIP code. The account is either one already in accounts
 * state for the partner platform id or one whose id was created earlier in Voyager onboarding
 * state. Linking is an asynchronous round trip through the dispatcher, and a successful link moves
 * onboarding forward.
 */
using DorvoVan.Numerics;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.ToNextStep;
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.LinkVoyagerAccount;
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Store;
using DorvoVan.UI.State.Features.Individual.Partner.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding.Steps;

public partial class Voyager : StatefulComponent
{
    [Inject]
    public IDispatcher Dispatcher { get; set; } = null!;
    [Inject]
    public IStateLoader<AccountsState> AccountsState { get; set; } = null!;
    [Inject]
    public IState<VoyagerOnboardingState> VoyagerOnboardingState { get; set; } = null!;
    [Parameter]
    public required IPartnerProvider PartnerProvider { get; set; }

    private int? VoyagerPlatformId => PartnerProvider.PartnerPlatformId();

    private void GoToNextStep() => Dispatcher.Dispatch(new OnboardingToNextStepAction());

    // Existing voyager account
    private Account? ExistingVoyagerAccount => AccountsState.Value.Accounts.Values
        .FirstOrDefault(acc => acc.PlatformId == VoyagerPlatformId);

    /// <summary>
    /// Prefers a loaded account and falls back to the id stored in Voyager onboarding state. It is
    /// null when neither exists, so the request then carries no account id.
    /// </summary>
    private Guid? ExistingVoyagerAccountId => ExistingVoyagerAccount?.Id ??
                                              VoyagerOnboardingState.Value.CreatedVoyagerAccountId;

    // Link
    private static string EmailVerificationRedirectRoute => $"individual/onboarding?partner={"voyager"}&step={6}";

    /// <summary>
    /// Receives the two form values and turns them into one link request, advancing only after that
    /// request reports back.
    /// </summary>
    private async Task OnImport((string last4, string zipCode) args)
    {
        var action = new LinkVoyagerAccountActionRequest
        {
            Last4 = args.last4,
            ZipCode = args.zipCode,
            VoyagerAccountId = ExistingVoyagerAccountId,
            Result = new TaskCompletionSource<bool>()
        };

        // The dispatched request must complete its Result for the await below to finish.
        Dispatcher.Dispatch(action);

        // A false result leaves the user on this step, so they can correct the digits or ZIP code
        // and try again.
        if (await action.Result.Task)
        {
            GoToNextStep();
        }
    }
}
