/*
 * Deletes the signed-in user's promoter record through the billing service and mirrors the outcome
 * in the promoter state's main LoadingValue. The request action's reducer sets Loading while the
 * effect resolves the user id from the claims and calls the API. Success dispatches
 * DeletePromoterAction, which clears Promoter. Failure dispatches the failed action, which leaves
 * Promoter unchanged. Either way LoadingValue ends at Loaded, and no callback reports the outcome
 * to the caller.
 */
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Features.User.Promoter.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Promoter.Actions.DeletePromoter;

public record DeletePromoterActionRequest;

public record DeletePromoterAction;

public record DeletePromoterActionRequestFailed;

public class DeletePromoterEffect : IApiEffect<DeletePromoterActionRequest>
{
    private readonly IState<UserState> _userState;
    private readonly DorvoVan.UI.Infrastructure.Security.Abstractions.IUserIdentityResolver _userIdentityResolver;
    private readonly DorvoVan.UI.State.Abstractions.IAdapter<Models.Promoter, DorvoVan.UI.API.Clients.BillingService.Promoter> _promoterAdapter;
    private readonly BillingServiceClient _billingClient;
    private API.Clients.Abstractions.IApiRequestErrorHandler _apiRequestErrorHandler;

    public DeletePromoterEffect(IState<UserState> userState, DorvoVan.UI.Infrastructure.Security.Abstractions.IUserIdentityResolver userIdentityResolver, DorvoVan.UI.State.Abstractions.IAdapter<Models.Promoter, DorvoVan.UI.API.Clients.BillingService.Promoter> promoterAdapter, BillingServiceClient billingClient, API.Clients.Abstractions.IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _userState = userState;
        _userIdentityResolver = userIdentityResolver;
        _promoterAdapter = promoterAdapter;
        _billingClient = billingClient;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    bool IEffect.ShouldReactToAction(object action) => action is DeletePromoterActionRequest;

    /// <summary>
    /// Uses the same error mapping as CreatePayoutEffect: ApiException passes through,
    /// TaskCanceledException becomes 408 for an inner TimeoutException or 499 otherwise, and
    /// HttpRequestException becomes 500. After the error handler runs, OnError dispatches the
    /// failed action.
    /// </summary>
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((DeletePromoterActionRequest)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var handled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, handled, (DeletePromoterActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            var isTimeout = ex.InnerException is TimeoutException;
            var apiEx = new ApiException(ex.Message, isTimeout ? 408 : 499, ex);
            var handled = await _apiRequestErrorHandler.TryHandleError(apiEx, false);
            await OnError(apiEx, handled, (DeletePromoterActionRequest)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            var apiEx = new ApiException(ex.Message, 500, ex);
            var handled = await _apiRequestErrorHandler.TryHandleError(apiEx, false);
            await OnError(apiEx, handled, (DeletePromoterActionRequest)action, dispatcher);
        }
    }

    /// <summary>
    /// DeletePromoterAction is dispatched only after the API call completes without throwing, so
    /// Promoter is cleared only for a completed delete.
    /// </summary>
    public async Task HandleRequestAsync(DeletePromoterActionRequest action, IDispatcher dispatcher)
    {
        var userId = _userIdentityResolver.GetUserId(_userState.Value.Claims);

        await _billingClient.DeletePromoterAsync(userId);

        dispatcher.Dispatch(new DeletePromoterAction());
    }

    /// <summary>
    /// wasErrorCodeHandled is not consulted: the failed action is dispatched whether or not the
    /// handler dealt with the status code, so loading still ends.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, DeletePromoterActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new DeletePromoterActionRequestFailed());
        return ValueTask.CompletedTask;
    }
}

public class DeletePromoterRequestReducer : Reducer<PromoterState, DeletePromoterActionRequest>
{
    public override PromoterState Reduce(PromoterState state, DeletePromoterActionRequest action)
    {
        // Sets the promoter's main LoadingValue, not PayoutLoadingValue, so anything watching
        // promoter loading sees the delete in progress.
        return state with { LoadingValue = LoadingValue.Loading };
    }
}

public class DeletePromoterReducer : Reducer<PromoterState, DeletePromoterAction>
{
    public override PromoterState Reduce(PromoterState state, DeletePromoterAction action)
    {
        // Setting Promoter to null removes the promoter from the store; the failed reducer below
        // keeps the previous value.
        return state with { Promoter = null, LoadingValue = LoadingValue.Loaded };
    }
}

public class DeletePromoterRequestFailedReducer : Reducer<PromoterState, DeletePromoterActionRequestFailed>
{
    public override PromoterState Reduce(PromoterState state, DeletePromoterActionRequestFailed action)
    {
        return state with { LoadingValue = LoadingValue.Loaded };
    }
}
