/*
 * Fluxor effect that saves a promoter's PayPal email through the billing service for the current
 * user. It converts the returned promoter to the local model and dispatches it. The request's
 * TaskCompletionSource lets the dispatching caller await the outcome. It gets true after a
 * successful update and false after a caught API, cancellation or HTTP failure. For any other
 * exception, the task is faulted with that exception, which is then rethrown.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Features.User.Promoter.Actions.UpdatePromoter;
using DorvoVan.UI.State.Features.User.Promoter.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using Microsoft.Extensions.Logging;

namespace DorvoVan.UI.State.Features.User.Promoter.Effects;

public class UpdatePromoterEffect : IApiEffect<UpdatePromoterActionRequest>
{
    private readonly IState<UserState> _userState;
    private readonly DorvoVan.UI.Infrastructure.Security.Abstractions.IUserIdentityResolver _userIdentityResolver;
    private readonly IAdapter<Models.Promoter, API.Clients.BillingService.Promoter> _promoterAdapter;
    private readonly BillingServiceClient _billingClient;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public UpdatePromoterEffect(IState<UserState> userState,
        DorvoVan.UI.Infrastructure.Security.Abstractions.IUserIdentityResolver userIdentityResolver,
        IAdapter<Models.Promoter, API.Clients.BillingService.Promoter> promoterAdapter,
        BillingServiceClient billingClient,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _userState = userState;
        _userIdentityResolver = userIdentityResolver;
        _promoterAdapter = promoterAdapter;
        _billingClient = billingClient;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(UpdatePromoterActionRequest action, IDispatcher dispatcher)
    {
        var userId = _userIdentityResolver.GetUserId(_userState.Value.Claims);
        var remotePromoter = await _billingClient.UpdatePromoterAsync(userId, new UpdatePromoterCommand
        {
            PaypalEmail = action.PaypalEmail
        });

        // The updated promoter is dispatched before Result is completed.
        dispatcher.Dispatch(new UpdatePromoterAction(_promoterAdapter.ToLocal(remotePromoter)));
        // TrySetResult does not throw if Result was already completed.
        action.Result.TrySetResult(true);
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, UpdatePromoterActionRequest action,
        IDispatcher dispatcher)
    {
        // The failure action resets UpdateLoadingValue to Loaded through
        // UpdatePromoterRequestFailedReducer. The false result tells the awaiting caller that the
        // update did not happen, whatever the error handler did.
        dispatcher.Dispatch(new UpdatePromoterActionRequestFailed());
        action.Result.TrySetResult(false);
        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action) => action is UpdatePromoterActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((UpdatePromoterActionRequest)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex);
            await OnError(ex, wasErrorCodeHandled, (UpdatePromoterActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A TimeoutException inside the cancellation maps to 408; any other cancellation maps
            // to 499.
            var isTimeoutException = ex.InnerException is TimeoutException;
            var apiException = new ApiException(
                ex.Message,
                isTimeoutException ? 408 : 499,
                ex
            );

            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await OnError(apiException, wasErrorCodeHandled, (UpdatePromoterActionRequest)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // Network-level failures are reported to the error handler as status 500.
            var apiException = new ApiException(ex.Message, 500, ex);

            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await OnError(apiException, wasErrorCodeHandled, (UpdatePromoterActionRequest)action, dispatcher);
        }
        catch (Exception ex)
        {
            ((UpdatePromoterActionRequest)action).Result?.TrySetException(ex);
            // In this path no failure action is dispatched, so UpdateLoadingValue keeps the
            // Loading value set by UpdatePromoterRequestReducer.
            throw;
        }
    }
}
