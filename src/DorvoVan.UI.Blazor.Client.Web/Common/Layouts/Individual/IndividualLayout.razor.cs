/*
 * Supplies the page frame for the individual area and is itself nested inside
 * IndividualAuthLayout. Display values such as the user id, email, verification flag and pending
 * invite count are read from injected state loaders and user claims on every access. User actions
 * are handled here: navigating to the invitations page, confirming and requesting a verification
 * email, and opening the affiliate program modal.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Modals.ConfirmationModal;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Affiliate;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Features.User.Core.Actions.ResendVerificationEmail;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Features.User.Invitations.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Fluxor;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Individual;

[Layout(typeof(IndividualAuthLayout))]
public partial class IndividualLayout : StatefulLayout
{
    [Inject]
    public required IStateLoader<IndividualState> IndividualState { get; set; }
    
    [Inject]
    public required IStateLoader<UserState> UserState { get; set; }
    
    [Inject]
    public required IStateLoader<InvitationsState> InvitationsState { get; set; }
    
    [Inject]
    public required IStateLoader<AccountsState> AccountsState { get; set; }
    
    [Inject]
    public required IStateLoader<PlatformsState> PlatformState { get; set; }

    [Inject]
    public required NavigationManager Navigator { get; set; }

    [Inject]
    public required IUserIdentityResolver IdentityResolver { get; set; }

    [Inject]
    public required IAppConfig AppConfig { get; set; }

    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Inject]
    public required IModalService ModalService { get; set; }
    
    [Inject]
    public required ISnackbarService SnackbarService { get; set; }
    
    [Inject]
    public required NavigationManager NavigationManager { get; set; }
    
    
    /// <summary>
    /// Recomputed from the current claims on each read, so it follows changes in UserState without
    /// any caching.
    /// </summary>
    private string UserId => IdentityResolver.GetUserId(UserState.Value.Claims);

    /// <summary>
    /// Each read filters the invitation state again, so InviteBadgeMessage runs this lookup twice.
    /// </summary>
    private int PendingInviteCount => InvitationsState.Value.PendingReceivedInvitationsForUser(UserId).Count;

    /// <summary>
    /// A count of 1 gives "You have 1 invite". Both 0 and 3 take the plural form, as in "You have 3
    /// invites".
    /// </summary>
    private string InviteBadgeMessage => $@"You have {PendingInviteCount} {(PendingInviteCount == 1 ? "invite" : "invites")}";
    
    private string UserEmail => IdentityResolver.GetEmail(UserState.Value.Claims);
    
    private string EmailVerificationBadgeTooltipText => "Click to verify your email " + UserEmail;
    
    private bool HasVerifiedEmail => IdentityResolver.HasVerifiedEmail(UserState.Value.Claims);
    
    private const string IndividualLayoutWrapperClass = "flex flex-col w-screen h-svh";
    
    private const string IndividualLayoutActionsWrapperClass = "flex flex-row items-center space-x-2 md:space-x-6 pr-2";
    
    private void DisplayInvitationPage()
    {
        Navigator.NavigateTo("/individual/invitations");
    }

    private async Task ShowSendVerificationEmailModal()
    {
        var parameters = new ConfirmationParameters(
            "Send Verification Email",
            "Send verification email to " + UserEmail + "?",
            "Send",
            DisplayType.Primary,
            true
        );

        var confirmed = await ModalService.Show<ConfirmationModal, 
            ConfirmationParameters, bool>(parameters, DefaultOptions.Standard);

        // Declining the confirmation returns before anything is dispatched, so no email request is
        // made.
        if (!confirmed) return;

        // The TaskCompletionSource is how the action's handler reports success back to this
        // method.
        var action = new ResendVerificationEmailActionRequest()
        {
            Result = new TaskCompletionSource<bool>(),
        };

        Dispatcher.Dispatch(action);

        // This await finishes only after whatever handles the action sets a result on the source.
        var result = await action.Result.Task;

        // Only a true result shows feedback. A false result ends silently.
        if (result)
        {
            SnackbarService.Add("Please check your email " + UserEmail, DisplayType.Info);
        }
    }
    
    private async Task OpenAffiliateProgramModal()
    {
        // The modal's bool result is awaited but not used.
        await ModalService.Show<AffiliateProgramModal, bool>(DefaultOptions.FullScreenHideHeader);
    }
}
