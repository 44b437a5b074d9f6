/*
 * Handles a token-based invitation request by resolving the current user id from the user state's
 * claims, fetching the invitation from the user service and dispatching the adapted result. Fluxor
 * calls HandleAsync for each LoadInviteWithTokenActionRequest. HandleAsync wraps
 * HandleRequestAsync and turns API, cancellation and HTTP failures into an ApiException. That
 * exception goes first to the shared error handler and then to OnError, which always dispatches
 * LoadInviteWithTokenRequestFailed.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using Invitation = DorvoVan.UI.State.Features.User.Invitations.Models.Invitation;
using UserState = DorvoVan.UI.State.Features.User.Core.Store.UserState;

namespace DorvoVan.UI.State.Features.User.SingleInvitation.Actions.LoadInviteWithToken;

public class LoadInviteWithTokenEffect(
    IUserIdentityResolver identityResolver,
    IState<UserState> userState,
    IAdapter<Invitation, DorvoVan.UI.API.Clients.UserService.Invitation> adapter,
    UserServiceClient client,
    IApiRequestErrorHandler apiRequestErrorHandler) : IApiEffect<LoadInviteWithTokenActionRequest>, IEffect
{
    public async Task HandleRequestAsync(LoadInviteWithTokenActionRequest action, IDispatcher dispatcher)
    {
        var userId = identityResolver.GetUserId(userState.Value.Claims);

        // An id that is not a GUID cannot be looked up, so the failed action is dispatched at once.
        if (!Guid.TryParse(action.InvitationId, out var invitationId))
        {
            dispatcher.Dispatch(new LoadInviteWithTokenRequestFailed());
            return;
        }

        // The adapter converts the API model to the local Invitation before dispatch, so reducers
        // only ever see the local model.
        var apiReponse = await client.GetInvitationsAsync(userId, invitationId, action.Token);
        dispatcher.Dispatch(new LoadInviteWithTokenAction
        {
            Invitation = adapter.ToLocal(apiReponse),
        });
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadInviteWithTokenActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new LoadInviteWithTokenRequestFailed());
        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action) => action is LoadInviteWithTokenActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (LoadInviteWithTokenActionRequest)action;
        ApiException error;

        try
        {
            await HandleRequestAsync(request, dispatcher);
            return;
        }
        catch (ApiException ex)
        {
            error = ex;
        }
        catch (TaskCanceledException ex)
        {
            // A cancellation caused by a timeout becomes status 408, and any other cancellation
            // becomes 499.
            var statusCode = ex.InnerException is TimeoutException ? 408 : 499;
            error = new ApiException(ex.Message, statusCode, ex);
        }
        catch (HttpRequestException ex)
        {
            // Transport failures raised by the HTTP client are reported as status 500.
            error = new ApiException(ex.Message, 500, ex);
        }

        // The shared handler runs first, with false as its second argument. Its result is passed
        // to OnError, which dispatches the failure whether or not the handler dealt with it.
        var wasErrorCodeHandled = await apiRequestErrorHandler.TryHandleError(error, false);
        await OnError(error, wasErrorCodeHandled, request, dispatcher);
    }
}
