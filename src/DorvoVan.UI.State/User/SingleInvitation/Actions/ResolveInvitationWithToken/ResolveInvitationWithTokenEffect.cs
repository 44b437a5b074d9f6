/*
 * Handles an accept or decline request for the invitation held in SingleInvitationState. It sends
 * an update command carrying the stored token to the user service under the current user's id,
 * then dispatches the success action and completes the request's Result with true. API, timeout
 * and HTTP failures are turned into ApiException, passed to the shared error handler, and end in
 * the failure action with Result set to false. Any other exception faults Result and is rethrown.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Features.User.SingleInvitation.Store;
using DorvoVan.UI.State.Infrastructure.Effects;

using Fluxor;
using UserState = DorvoVan.UI.State.Features.User.Core.Store.UserState;

namespace DorvoVan.UI.State.Features.User.SingleInvitation.Actions.ResolveInvitationWithToken;

public class ResolveInvitationWithTokenEffect : IApiEffect<ResolveInvitationWithTokenActionRequest>
{
    private readonly IState<UserState> _userState;
    private readonly IState<SingleInvitationState> _singleInvitationState;
    private readonly IUserIdentityResolver _identityResolver;
    private readonly UserServiceClient _client;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public ResolveInvitationWithTokenEffect(
        IState<UserState> userState,
        IState<SingleInvitationState> singleInvitationState,
        IUserIdentityResolver identityResolver,
        UserServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _userState = userState;
        _singleInvitationState = singleInvitationState;
        _identityResolver = identityResolver;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(ResolveInvitationWithTokenActionRequest action, IDispatcher dispatcher)
    {
        // Accepted maps to Accepted status and false maps to Declined; the token comes from state,
        // not from the action.
        var request = new UpdateInvitationCommand
        {
            Status = action.Accepted ? InvitationStatus.Accepted : InvitationStatus.Declined,
            Token = _singleInvitationState.Value.Token,
        };

        var userId = _identityResolver.GetUserId(_userState.Value.Claims);

        await _client.UpdateInvitationAsync(
            userId,
            _singleInvitationState.Value.Invitation.Id,
            request);

        // Reached only after the service call returns, so a failed call never dispatches the
        // success action.
        dispatcher.Dispatch(new ResolveInvitationWithTokenAction());

        action.Result.TrySetResult(true);
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, ResolveInvitationWithTokenActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new ResolveInvitationWithTokenRequestFailed());

        action.Result.TrySetResult(false);

        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// The explicit IEffect members let Fluxor route only this request type here and wrap
    /// HandleRequestAsync in the error handling below.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action)
        => action is ResolveInvitationWithTokenActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (ResolveInvitationWithTokenActionRequest)action;

        try
        {
            await HandleRequestAsync(request, dispatcher);
        }
        catch (ApiException apiException)
        {
            var handled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, handled, request, dispatcher);
        }
        catch (TaskCanceledException canceledException)
        {
            // A cancellation caused by a timeout maps to 408 and any other to 499, then follows
            // the same error path as API failures.
            var statusCode = canceledException.InnerException is TimeoutException ? 408 : 499;
            var apiException = new ApiException(canceledException.Message, statusCode, canceledException);
            var handled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, handled, request, dispatcher);
        }
        catch (HttpRequestException httpException)
        {
            var apiException = new ApiException(httpException.Message, 500, httpException);
            var handled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, handled, request, dispatcher);
        }
        catch (Exception exception)
        {
            // Unexpected errors fault Result so an awaiting caller sees the exception, then are
            // rethrown to Fluxor.
            request.Result?.TrySetException(exception);
            throw;
        }
    }
}
