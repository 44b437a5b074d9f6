/*
 * Sends an email-change request to the user service and reports the outcome through both the store
 * and the request's TaskCompletionSource. Fluxor routes UpdateUserEmailActionRequest here through
 * ShouldReactToAction. HandleAsync wraps HandleRequestAsync, which resolves the user id from the
 * claims in UserState, calls the client, completes Result with true and dispatches the success
 * action. API, cancellation and HTTP failures are turned into ApiException and passed to the
 * shared error handler. OnError then dispatches the failure action and completes Result with
 * false.
 */
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Features.User.Core.Store;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using DorvoVan.UI.API.Clients.Abstractions;
using UserState = DorvoVan.UI.State.Features.User.Core.Store.UserState;

namespace DorvoVan.UI.State.Features.User.Core.Actions.UpdateUserEmail;

public class UpdateUserEmailEffect(
    IUserIdentityResolver identityResolver,
    IState<UserState> userState,
    UserServiceClient client,
    NavigationManager navigationManager,
    IApiRequestErrorHandler apiRequestErrorHandler)
    : IApiEffect<UpdateUserEmailActionRequest>, IEffect
{
    public async Task HandleRequestAsync(UpdateUserEmailActionRequest action, IDispatcher dispatcher)
    {
        var muid = identityResolver.GetUserId(userState.Value.Claims);

        var command = new RequestChangeEmailCommand
        {
            Email = action.Email,
            PostFinalizeEmailChangeUrl = navigationManager.BaseUri
        };

        await client.RequestChangeEmailAsync(muid, command);
        
        // TrySetResult is used so that a Result completed elsewhere does not make this line throw.
        action.Result?.TrySetResult(true);
        
        dispatcher.Dispatch(new UpdateUserEmailAction());
    }

    public ValueTask OnError(
        ApiException ex,
        bool wasErrorCodeHandled,
        UpdateUserEmailActionRequest action,
        IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new UpdateUserEmailRequestFailed());
        action.Result?.TrySetResult(false);
        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action)
    {
        return action is UpdateUserEmailActionRequest;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (UpdateUserEmailActionRequest)action;
        try
        {
            await HandleRequestAsync(request, dispatcher);
        }
        catch (ApiException apiException)
        {
            var handled = await apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, handled, request, dispatcher);
        }
        catch (TaskCanceledException canceledException)
        {
            // A timeout arrives as a cancellation whose inner exception is TimeoutException and
            // maps to 408. Any other cancellation maps to 499.
            var isTimeout = canceledException.InnerException is TimeoutException;
            var apiException = new ApiException(canceledException.Message, isTimeout ? 408 : 499, canceledException);
            var handled = await apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, handled, request, dispatcher);
        }
        catch (HttpRequestException httpException)
        {
            // Network-level failures get status 500, so they follow the same error-handler and
            // OnError path as API errors.
            var apiException = new ApiException(httpException.Message, 500, httpException);
            var handled = await apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, handled, request, dispatcher);
        }
        catch (Exception exception)
        {
            // Any other exception faults Result so an awaiting caller sees it, then is rethrown.
            // The failure action is not dispatched, so UserSettingsLoadingValue stays at Loading,
            // as the request reducer set it.
            request.Result?.TrySetException(exception);
            throw;
        }
    }
}
