/*
 * Fluxor effect that answers a LoadPayoutsActionRequest by fetching payouts from the billing
 * client and dispatching either LoadPayoutsAction or LoadPayoutsActionRequestFailed. Fluxor calls
 * ShouldReactToAction and then HandleAsync, which forwards to HandleRequestAsync.
 * HandleRequestAsync resolves the user id from the current UserState claims, sends it with the
 * request's promoter, campaign and status values, and adapts each returned item to the local
 * model. HandleAsync turns API, cancellation and HTTP exceptions into an ApiException, offers it
 * to the shared error handler, and then calls OnError, which dispatches the failure action.
 */
using System.Collections.Immutable;
using DorvoVan.UI.API.Clients;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Features.User.Promoter.Actions.LoadPromoter;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using Fluxor;
using Microsoft.Extensions.Logging;

namespace DorvoVan.UI.State.Features.User.Promoter.Actions.LoadPayouts;

public class LoadPayoutsEffect : IApiEffect<LoadPayoutsActionRequest>
{
    private readonly ILogger<LoadPayoutsEffect> _logger;
    private readonly IState<UserState> _userState;
    private readonly IUserIdentityResolver _userIdentityResolver;
    private readonly BillingServiceClient _billingClient;
    private readonly IAdapter<Models.Payout, API.Clients.BillingService.Payout> _payoutAdapter;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public async Task HandleRequestAsync(LoadPayoutsActionRequest action, IDispatcher dispatcher)
    {
        try
        {
            // Claims are read when the request runs rather than when the effect is built, so the
            // latest UserState is used.
            var userId = _userIdentityResolver.GetUserId(_userState.Value.Claims);
            var response = await _billingClient.GetPayoutsAsync(userId, action.PromoterId, action.CampaignId, action.PayoutStatus);
            // Maps each billing payout to the local model in response order; an empty response
            // yields an empty list, which still replaces the stored payouts.
            var payouts = response
                .Select(o =>
                {
                    return _payoutAdapter.ToLocal(o);
                })
                .ToImmutableList();
            
            dispatcher.Dispatch(
                new LoadPayoutsAction(payouts));
        }
        catch (Exception ex)
        {
            // Any failure here, including adapter errors, is logged as a warning and becomes the
            // failure action instead of propagating to HandleAsync.
            _logger.LogWarning(ex, "Get promoter API request failed.");
            dispatcher.Dispatch(new LoadPayoutsActionRequestFailed());
        }
    }

    /// <summary>
    /// Ignores the status code and whether the handler dealt with it, so every API error ends in
    /// the failure action and the loading flag is reset.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadPayoutsActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new LoadPayoutsActionRequestFailed());
        return ValueTask.CompletedTask;
    }
    
    public LoadPayoutsEffect(
        ILogger<LoadPayoutsEffect> logger,
        IState<UserState> userState,
        IUserIdentityResolver userIdentityResolver,
        BillingServiceClient billingClient,
        IAdapter<Models.Payout, API.Clients.BillingService.Payout> payoutAdapter,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _logger = logger;
        _userState = userState;
        _userIdentityResolver = userIdentityResolver;
        _billingClient = billingClient;
        _payoutAdapter = payoutAdapter;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    /// <summary>
    /// Fluxor asks this for each dispatched action; only a LoadPayoutsActionRequest reaches
    /// HandleAsync.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action)
    {
        return action is LoadPayoutsActionRequest;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var apiEffect = (IApiEffect<LoadPayoutsActionRequest>)this;

        try
        {
            await apiEffect.HandleRequestAsync((LoadPayoutsActionRequest) action, dispatcher);

        }
        catch (ApiException ex)
        {
            // The shared handler sees the error first, and its result is passed on to OnError.
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex);
            await apiEffect.OnError(ex, wasErrorCodeHandled, (LoadPayoutsActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException tex)
        {
            var cause = tex.InnerException;

            // A cancellation whose inner cause is a TimeoutException becomes status 408; any other
            // cancellation becomes 499.
            var apiException = cause is TimeoutException
                ? new ApiException(tex.Message, 408, tex)
                : new ApiException(tex.Message, 499, tex);

            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await apiEffect.OnError(apiException, wasErrorCodeHandled, (LoadPayoutsActionRequest)action, dispatcher);
        }
        catch (HttpRequestException hrex)
        {
            // Transport failures are reported with status 500.
            var apiException = new ApiException(hrex.Message, 500, hrex);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await apiEffect.OnError(apiException, wasErrorCodeHandled, (LoadPayoutsActionRequest)action, dispatcher);
        }
    }
}
