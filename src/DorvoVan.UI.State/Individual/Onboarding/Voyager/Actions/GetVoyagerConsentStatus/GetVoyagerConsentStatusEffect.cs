/*
 * Fetches the current user's Voyager consent flag when a GetVoyagerConsentStatusRequest is
 * dispatched. The user id comes from the claims in UserState and is sent to the user service. The
 * returned flag is dispatched as GetVoyagerConsentStatusAction for the reducer and also set on the
 * request's TaskCompletionSource, so a waiting caller receives it. API, cancellation and HTTP
 * errors are turned into one ApiException and passed to the shared error handler. OnError then
 * dispatches GetVoyagerConsentStatusRequestFailed and completes the caller's task with false.
 */
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using UserState = DorvoVan.UI.State.Features.User.Core.Store.UserState;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.GetVoyagerConsentStatus;

public class GetVoyagerConsentStatusEffect(
    UserServiceClient userServiceClient,
    IState<UserState> userState,
    IUserIdentityResolver userIdentityResolver,
    IApiRequestErrorHandler apiRequestErrorHandler)
    : IApiEffect<GetVoyagerConsentStatusRequest>
{
    private IApiRequestErrorHandler _apiRequestErrorHandler = apiRequestErrorHandler;

    public async Task HandleRequestAsync(GetVoyagerConsentStatusRequest action, IDispatcher dispatcher)
    {
        var userId = userIdentityResolver.GetUserId(userState.Value.Claims);

        var response = await userServiceClient.GetVoyagerConsentAsync(userId);

        var hasApprovedTermsAndConditions = response.Consent;

        dispatcher.Dispatch(new GetVoyagerConsentStatusAction(hasApprovedTermsAndConditions));

        // TrySetResult does not throw if the task was already completed.
        action.Result.TrySetResult(hasApprovedTermsAndConditions);
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandler, GetVoyagerConsentStatusRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new GetVoyagerConsentStatusRequestFailed());

        action.Result.TrySetResult(false);

        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action) => action is GetVoyagerConsentStatusRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((GetVoyagerConsentStatusRequest)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var handled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, handled, (GetVoyagerConsentStatusRequest)action, dispatcher);
        }
        catch (TaskCanceledException canceled)
        {
            // A cancellation caused by a timeout maps to 408, and any other cancellation maps to
            // 499, so the error handler can tell the two apart.
            var statusCode = canceled.InnerException is TimeoutException ? 408 : 499;
            var ex = new ApiException(canceled.Message, statusCode, canceled);
            var handled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, handled, (GetVoyagerConsentStatusRequest)action, dispatcher);
        }
        catch (HttpRequestException requestException)
        {
            var ex = new ApiException(requestException.Message, 500, requestException);
            var handled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, handled, (GetVoyagerConsentStatusRequest)action, dispatcher);
        }
        catch (Exception e)
        {
            ((GetVoyagerConsentStatusRequest)action).Result?.TrySetException(e);
            // Any other exception faults the caller's task and is then rethrown, so it propagates
            // instead of being turned into a false result.
            throw;
        }
    }
}
