/*
 * Creates an invitation and places it in state before the server answers. The request reducer
 * inserts a Pending, Loading placeholder under the request Id, while the effect sends the sender
 * name and the recipient name and email to the user service for the current user. On success the
 * effect dispatches SaveInvitationAction with the server's invitation and completes Result with
 * true. On an API error it dispatches SaveInvitationActionRequestFailed and completes Result with
 * false. The success and failure reducers then replace the placeholder with the server copy or
 * roll it back.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Features.User.Invitations.Enums;
using DorvoVan.UI.State.Features.User.Invitations.Models;
using DorvoVan.UI.State.Features.User.Invitations.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Invitation = DorvoVan.UI.State.Features.User.Invitations.Models.Invitation;
using UserState = DorvoVan.UI.State.Features.User.Core.Store.UserState;

namespace DorvoVan.UI.State.Features.User.Invitations.Actions.SaveInvitation;

public record SaveInvitationActionRequest : IActionResult<bool>
{
    public bool ExistingInvitation { get; init; }
    public Guid Id { get; init; }
    public required string SenderId { get; init; }
    public required string RecipientEmail { get; init; }
    public required string SenderName { get; init; }
    public required string RecipientName { get; init; }
    /// <summary>
    /// Lets the code that dispatched the request await the outcome: true after a successful save,
    /// false after an API error.
    /// </summary>
    public TaskCompletionSource<bool> Result { get; init; } = new();
}

public record SaveInvitationActionRequestFailed
{
    public bool ExistingInvitation { get; init; }
    public Guid Id { get; init; }
}

public class SaveInvitationEffect(
    IState<UserState> userState,
    IUserIdentityResolver identityResolver,
    IAdapter<Invitation, API.Clients.UserService.Invitation> adapter,
    UserServiceClient client,
    IApiRequestErrorHandler apiRequestErrorHandler) : IApiEffect<SaveInvitationActionRequest>
{
    public IApiRequestErrorHandler ApiRequestErrorHandler => apiRequestErrorHandler;

    public async Task HandleRequestAsync(SaveInvitationActionRequest action, IDispatcher dispatcher)
    {
        // The request's Id and SenderId are not part of the command, so the returned invitation's
        // Id can differ from action.Id.
        var invitationCommand = new CreateInvitationCommand
        {
            FromName = action.SenderName,
            ToEmail = action.RecipientEmail,
            ToName = action.RecipientName
        };

        var id = identityResolver.GetUserId(userState.Value.Claims);
        var response = await client.CreateInvitationAsync(id, invitationCommand);
        dispatcher.Dispatch(new SaveInvitationAction
        {
            Id = action.Id,
            Invitation = adapter.ToLocal(response)
        });

        // TrySetResult does not throw if the source has already been completed; it is set only
        // after the success action has been dispatched.
        action.Result.TrySetResult(true);
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, SaveInvitationActionRequest action,
        IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new SaveInvitationActionRequestFailed
        {
            Id = action.Id,
            ExistingInvitation = action.ExistingInvitation
        });

        action.Result.TrySetResult(false);

        return ValueTask.CompletedTask;
    }
}

public class SaveInvitationRequestReducer : Reducer<InvitationsState, SaveInvitationActionRequest>
{
    public override InvitationsState Reduce(InvitationsState state, SaveInvitationActionRequest action)
    {
        var invitation = new Invitation
        {
            Id = action.Id,
            RecipientEmail = action.RecipientEmail,
            RecipientName = action.RecipientName,
            SenderName = action.SenderName,
            SenderId = action.SenderId,
            Status = InvitationStatusType.Pending,
            LoadingValue = LoadingValue.Loading
        };

        return state with { Invitations = state.Invitations.SetItem(action.Id, invitation) };
    }
}

public class SaveInvitationReducer : Reducer<InvitationsState, SaveInvitationAction>
{
    public override InvitationsState Reduce(InvitationsState state, SaveInvitationAction action)
    {
        var localInvitation = action.Invitation with
        {
            LoadingValue = LoadingValue.Loaded
        };

        // When the request used a temporary Id, the server copy is stored under its own Id and the
        // placeholder is removed. For example, a placeholder under Guid A answered with Id B
        // leaves only B in the map.
        if (action.Id != action.Invitation.Id)
        {
            //Temporal ID was used
            return state with
            {
                Invitations = state.Invitations
                    .SetItem(action.Invitation.Id, localInvitation)
                    .Remove(action.Id)
            };
        }

        return state with { Invitations = state.Invitations.SetItem(action.Invitation.Id, localInvitation) };
    }
}

public class SaveInvitationRequestFailedReducer : Reducer<InvitationsState, SaveInvitationActionRequestFailed>
{
    public override InvitationsState Reduce(InvitationsState state, SaveInvitationActionRequestFailed action)
    {
        // A new invitation exists only as its placeholder, so a failure removes it. An existing
        // one is kept and just set back to Loaded, which requires its Id to be present in the map.
        if (!action.ExistingInvitation)
        {
            return state with { Invitations = state.Invitations.Remove(action.Id) };
        }

        var invitation = state.Invitations[action.Id] with
        {
            LoadingValue = LoadingValue.Loaded
        };

        return state with { Invitations = state.Invitations.SetItem(invitation.Id, invitation) };
    }
}
