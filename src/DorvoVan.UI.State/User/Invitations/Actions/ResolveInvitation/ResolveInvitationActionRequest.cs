/*
 * Accepts or declines an invitation and keeps its loading flag in step with the API call. A
 * ResolveInvitationActionRequest reaches both its reducer, which marks the stored invitation as
 * Loading, and the effect, which sends the new status for the current user to the user service. On
 * success the effect dispatches ResolveInvitationAction carrying the server's invitation, which
 * replaces the stored entry as Loaded. On an API error it dispatches
 * ResolveInvitationRequestActionFailed, which only sets the existing entry back to Loaded. All
 * three reducers key the invitations map by invitation Id.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Features.User.Invitations.Models;
using DorvoVan.UI.State.Features.User.Invitations.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Invitation = DorvoVan.UI.State.Features.User.Invitations.Models.Invitation;
using UserState = DorvoVan.UI.State.Features.User.Core.Store.UserState;

namespace DorvoVan.UI.State.Features.User.Invitations.Actions.ResolveInvitation;

public record ResolveInvitationAction
{
    public Invitation Invitation { get; init; }
}

public record ResolveInvitationActionRequest
{
    public Guid InvitationId { get; init; }
    public bool Accepted { get; init; }
}

public record ResolveInvitationRequestActionFailed
{
    public Guid InvitationId { get; init; }
}

public class ResolveInvitationEffect(
    IState<UserState> userState,
    IUserIdentityResolver identityResolver,
    UserServiceClient client,
    IAdapter<Invitation, API.Clients.UserService.Invitation> adapter,
    IApiRequestErrorHandler apiRequestErrorHandler) : IApiEffect<ResolveInvitationActionRequest>
{
    public IApiRequestErrorHandler ApiRequestErrorHandler => apiRequestErrorHandler;

    public async Task HandleRequestAsync(ResolveInvitationActionRequest action, IDispatcher dispatcher)
    {
        // Accepted true maps to InvitationStatus.Accepted and false to Declined, so only these two
        // statuses are ever sent.
        var invitation = new UpdateInvitationCommand
        {
            Status = action.Accepted ? InvitationStatus.Accepted : InvitationStatus.Declined
        };

        // The user id is read from the claims in the current UserState, so those claims must be
        // present when the request is handled.
        var id = identityResolver.GetUserId(userState.Value.Claims);
        var response = await client.UpdateInvitationAsync(id, action.InvitationId, invitation);

        dispatcher.Dispatch(new ResolveInvitationAction
        {
            Invitation = adapter.ToLocal(response)
        });
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, ResolveInvitationActionRequest action,
        IDispatcher dispatcher)
    {
        // Only the invitation id is carried, so the failure reducer can clear the Loading flag
        // without changing the invitation's stored status.
        dispatcher.Dispatch(new ResolveInvitationRequestActionFailed
        {
            InvitationId = action.InvitationId
        });

        return ValueTask.CompletedTask;
    }
}

public class ResolveInvitationRequestReducer : Reducer<InvitationsState, ResolveInvitationActionRequest>
{
    public override InvitationsState Reduce(InvitationsState state, ResolveInvitationActionRequest action)
    {
        // The indexer needs the invitation to be in state already; an unknown InvitationId fails
        // here instead of adding a new entry.
        var invitation = state.Invitations[action.InvitationId] with { LoadingValue = LoadingValue.Loading };
        return state with { Invitations = state.Invitations.SetItem(action.InvitationId, invitation) };
    }
}

public class ResolveInvitationReducer : Reducer<InvitationsState, ResolveInvitationAction>
{
    public override InvitationsState Reduce(InvitationsState state, ResolveInvitationAction action)
    {
        // The server's copy replaces the stored entry as a whole, so every field it returns
        // overrides what was held locally.
        var localInvitation = action.Invitation with { LoadingValue = LoadingValue.Loaded };
        return state with { Invitations = state.Invitations.SetItem(localInvitation.Id, localInvitation) };
    }
}

public class ResolveInvitationRequestFailedReducer : Reducer<InvitationsState, ResolveInvitationRequestActionFailed>
{
    public override InvitationsState Reduce(InvitationsState state, ResolveInvitationRequestActionFailed action)
    {
        var invitation = state.Invitations[action.InvitationId] with { LoadingValue = LoadingValue.Loaded };
        return state with { Invitations = state.Invitations.SetItem(action.InvitationId, invitation) };
    }
}
