using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Agent;
using DorvoVan.UI.Blazor.Client.Web.Common.Modals.ConfirmationModal;
using DorvoVan.UI.Blazor.Client.Web.Features.Agent.Dashboard.Modals.InviteClient;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Features.Agent.Core.Store;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Features.User.Invitations.Actions.ResolveInvitation;
using DorvoVan.UI.State.Features.User.Invitations.Actions.SaveInvitation;
using DorvoVan.UI.State.Features.User.Invitations.Models;
using DorvoVan.UI.State.Features.User.Invitations.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Agent.Dashboard.Pages;

/// <summary>
/// The agent's home: the clients who shared their account (accepted invitations) and the pending
/// invitations, received and sent. Opening a client's account is done from the accepted list item.
/// </summary>
[Route("/agent/dashboard")]
[Layout(typeof(AgentLayout))]
public partial class Dashboard : StatefulComponent
{
    [Inject]
    public IStateLoader<InvitationsState> InvitationsState { get; set; } = default!;

    [Inject]
    public IStateLoader<UserState> UserState { get; set; } = default!;

    [Inject]
    public IStateLoader<AgentState> AgentState { get; set; } = default!;

    [Inject]
    public IUserIdentityResolver IdentityResolver { get; set; } = default!;

    [Inject]
    public IDispatcher Dispatcher { get; set; } = default!;

    [Inject]
    public IModalService ModalService { get; set; } = default!;

    [Inject]
    public ISnackbarService SnackbarService { get; set; } = default!;

    [Inject]
    public IRouting Routing { get; set; } = default!;

    /// <summary>
    /// Recomputed from the current UserState claims on every read, so a request built later always
    /// carries the latest user id.
    /// </summary>
    private string UserId => IdentityResolver.GetUserId(UserState.Value.Claims);

    /// <summary>
    /// Accepts or removes an invitation; removing asks for confirmation first, as on the
    /// individual's invitations page.
    /// </summary>
    private async Task UpdateInvitation((Invitation invitation, bool accept, bool remove) args)
    {
        // Only removal asks for confirmation. Accepting or declining goes straight to the dispatch
        // below.
        if (args.remove)
        {
            var parameters = new ConfirmationParameters(
                "Removing invitation",
                "Removing an invitation is permanent! To undo, a new invitation will be need to be sent. Are you sure you want to continue?",
                "Remove");

            var remove = await ModalService.Show<ConfirmationModal, ConfirmationParameters, bool>(
                parameters,
                DefaultOptions.StandardHideCloseButton);

            // Closing or declining the confirmation dispatches nothing, so the invitation stays as
            // it was.
            if (!remove)
                return;
        }

        // The remove flag is not part of the request. A removal is sent as a resolve with Accepted
        // taken from args.accept.
        Dispatcher.Dispatch(new ResolveInvitationActionRequest
        {
            InvitationId = args.invitation.Id,
            Accepted = args.accept
        });
    }

    /// <summary>
    /// Opens the invite modal, empty for a new client or filled from a pending invitation to send
    /// it again.
    /// </summary>
    private async Task InviteClient(Invitation? invitation)
    {
        // For a resend the stored names and email are reused. For a new invite the sender defaults
        // to the agent's full name and the recipient fields start empty.
        var modalParameters = new Parameters(
            invitation?.SenderName ?? AgentState.Value.FullName,
            invitation?.RecipientName ?? string.Empty,
            invitation?.RecipientEmail ?? string.Empty);
        var modalOptions = new DorvoVan.UI.Blazor.Components.Services.Modal.Configuration.ModalOptions
        {
            Width = "w-2/3 lg:w-1/3 2xl:w-1/4"
        };

        var modalResult = await ModalService.Show<InviteClientModal, Parameters, Result>(modalParameters, modalOptions);
        // A cancelled modal dispatches nothing, so no invitation is created or resent.
        if (modalResult.Canceled)
            return;

        // Reusing the existing Id together with ExistingInvitation = true marks a resend. A new
        // invite gets a fresh Guid here, before anything is saved.
        var request = new SaveInvitationActionRequest
        {
            ExistingInvitation = invitation != null,
            Id = invitation?.Id ?? Guid.NewGuid(),
            RecipientEmail = modalResult.RecipientEmail,
            RecipientName = modalResult.RecipientName,
            SenderName = modalResult.SenderName,
            SenderId = UserId
        };
        Dispatcher.Dispatch(request);

        // Waits for the store to complete the request's Result. A false result shows no snackbar
        // here.
        if (await request.Result.Task)
        {
            SnackbarService.Add("Invite successfully sent", DisplayType.Success);
        }
    }
}
