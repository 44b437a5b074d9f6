/*
 * Fluxor effect that answers a LoadPromoterActionRequest by fetching the current user's promoter
 * from the billing client, storing it, and then chaining a payout load for that promoter.
 * HandleAsync forwards to HandleRequestAsync and converts API, cancellation and HTTP exceptions
 * into an ApiException for the shared error handler and OnError. The promoter action is dispatched
 * before the payout request, so payouts are requested only after a promoter was fetched and
 * adapted. Failures dispatch LoadPromoterActionRequestFailed instead.
 */
using DorvoVan.UI.API.Clients;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Features.User.Promoter.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using Fluxor;
using Microsoft.Extensions.Logging;

namespace DorvoVan.UI.State.Features.User.Promoter.Actions.LoadPromoter;

public class LoadPromoterEffect : IApiEffect<LoadPromoterActionRequest>
{
    private readonly ILogger<LoadPromoterEffect> _logger;
    private readonly IState<UserState> _userState;
    private readonly IUserIdentityResolver _userIdentityResolver;
    private readonly IAdapter<Models.Promoter, API.Clients.BillingService.Promoter> _promoterAdapter;
    private readonly BillingServiceClient _billingClient;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public async Task HandleRequestAsync(LoadPromoterActionRequest action, IDispatcher dispatcher)
    {
        try
        {
            var userId = _userIdentityResolver.GetUserId(_userState.Value.Claims);
            var getPromoterResponse = await _billingClient.GetPromoterAsync(userId);

            // If the adapter throws here, neither action is dispatched, and the failure action
            // follows.
            dispatcher.Dispatch(
                new LoadPromoterAction(_promoterAdapter.ToLocal(getPromoterResponse)));
            
            // The payout request keeps its defaults of silent, default campaign and pending
            // status, so the Loaded flag just set by the promoter reducer stays as it is. For
            // example, a promoter with Id 42 leads to pending payouts for promoter 42 in
            // PromoterState.DefaultCampaignId.
            dispatcher.Dispatch(
                new Actions.LoadPayouts.LoadPayoutsActionRequest
                {
                    PromoterId = getPromoterResponse.Id
                });
        }
        catch (Exception ex)
        {
            // Without a promoter id there is nothing to chain, so no payout request is sent on
            // failure.
            _logger.LogWarning(ex, "Get promoter API request failed.");
            dispatcher.Dispatch(new LoadPromoterActionRequestFailed());
        }
    }

    /// <summary>
    /// Every API error ends in the failure action, whatever the handler returned.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadPromoterActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new LoadPromoterActionRequestFailed());
        return ValueTask.CompletedTask;
    }
    
    public LoadPromoterEffect(
        ILogger<LoadPromoterEffect> logger,
        IState<UserState> userState,
        IUserIdentityResolver userIdentityResolver,
        IAdapter<Models.Promoter, API.Clients.BillingService.Promoter> promoterAdapter,
        BillingServiceClient billingClient,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _logger = logger;
        _userState = userState;
        _userIdentityResolver = userIdentityResolver;
        _promoterAdapter = promoterAdapter;
        _billingClient = billingClient;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    /// <summary>
    /// Only a LoadPromoterActionRequest reaches HandleAsync.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action)
    {
        return action is LoadPromoterActionRequest;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var apiEffect = (IApiEffect<LoadPromoterActionRequest>)this;

        try
        {
            await apiEffect.HandleRequestAsync((LoadPromoterActionRequest) action, dispatcher);

        }
        catch (ApiException ex)
        {
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex);
            await apiEffect.OnError(ex, wasErrorCodeHandled, (LoadPromoterActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException tex)
        {
            var cause = tex.InnerException;

            // A cancellation caused by a TimeoutException maps to 408; any other cancellation maps
            // to 499.
            var apiException = cause is TimeoutException
                ? new ApiException(tex.Message, 408, tex)
                : new ApiException(tex.Message, 499, tex);

            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await apiEffect.OnError(apiException, wasErrorCodeHandled, (LoadPromoterActionRequest)action, dispatcher);
        }
        catch (HttpRequestException hrex)
        {
            // Transport failures are reported with status 500.
            var apiException = new ApiException(hrex.Message, 500, hrex);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await apiEffect.OnError(apiException, wasErrorCodeHandled, (LoadPromoterActionRequest)action, dispatcher);
        }
    }
}
