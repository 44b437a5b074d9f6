/*
 * Fluxor effect that handles ResendVerificationEmailActionRequest by calling the user service to
 * send a verification email for the signed-in user. IEffect.HandleAsync wraps HandleRequestAsync
 * and turns cancellations and HTTP transport failures into ApiException with a fixed status. Each
 * of these exceptions goes to the shared error handler and then to OnError. The caller's Result
 * completes with true on success, false on these mapped failures, and is faulted for any other
 * exception.
 */
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Features.User.Core.Store;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using DorvoVan.UI.API.Clients.Abstractions;
using UserState = DorvoVan.UI.State.Features.User.Core.Store.UserState;

namespace DorvoVan.UI.State.Features.User.Core.Actions.ResendVerificationEmail;

/// <summary>
/// Sends the verification email again. This effect dispatches no actions, so it never changes
/// UserState; the outcome is reported only through Result.
/// </summary>
public class ResendVerificationEmailEffect(
    IUserIdentityResolver identityResolver,
    IState<UserState> userState,
    UserServiceClient client,
    NavigationManager navigationManager,
    IApiRequestErrorHandler apiRequestErrorHandler)
    : IApiEffect<ResendVerificationEmailActionRequest>, IEffect
{
    public async Task HandleRequestAsync(ResendVerificationEmailActionRequest action, IDispatcher dispatcher)
    {
        // The user id comes from the claims in the current UserState, not from the action, so
        // those claims must already be loaded.
        var muid = identityResolver.GetUserId(userState.Value.Claims);
        // With no RedirectUrl, a base URI B gives the link B + "bff/login?returnUrl=" + B.
        var command = new SendVerificationEmailCommand
        {
            CompleteEmailVerificationUrl = string.IsNullOrEmpty(action.RedirectUrl) ? navigationManager.BaseUri + "bff/login?returnUrl=" + navigationManager.BaseUri : action.RedirectUrl
        };
        
        await client.SendVerificationEmailAsync(muid, command);
        // TrySetResult does not throw if Result was already completed, and a null Result means no
        // caller is awaiting.
        action.Result?.TrySetResult(true);
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, ResendVerificationEmailActionRequest action,
        IDispatcher dispatcher)
    {
        // Failure only completes Result with false; there is no loading state to reset.
        action.Result?.TrySetResult(false);
        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Only this request type reaches HandleAsync, so its cast there always succeeds.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action)
    {
        return action is ResendVerificationEmailActionRequest;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (ResendVerificationEmailActionRequest)action;
        try
        {
            await HandleRequestAsync(request, dispatcher);
        }
        catch (ApiException apiException)
        {
            // The handler's answer is passed to OnError as wasErrorCodeHandled, which OnError here
            // does not read.
            var handled = await apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, handled, request, dispatcher);
        }
        catch (TaskCanceledException canceledException)
        {
            // A cancellation caused by a timeout maps to 408; any other cancellation maps to 499.
            var isTimeout = canceledException.InnerException is TimeoutException;
            var apiException = new ApiException(canceledException.Message, isTimeout ? 408 : 499, canceledException);
            var handled = await apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, handled, request, dispatcher);
        }
        catch (HttpRequestException httpException)
        {
            // Transport failures are treated as status 500.
            var apiException = new ApiException(httpException.Message, 500, httpException);
            var handled = await apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, handled, request, dispatcher);
        }
        catch (Exception exception)
        {
            // Any other exception faults the caller's Result and is then rethrown.
            request.Result?.TrySetException(exception);
            throw;
        }
    }
}
