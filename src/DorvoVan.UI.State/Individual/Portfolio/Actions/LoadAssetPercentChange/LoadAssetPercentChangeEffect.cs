/*
 * Fetches 24-hour price changes for a set of assets in the user's home fiat currency and
 * dispatches them as a LoadAssetPercentChangeAction keyed by asset id. The effect reacts to
 * LoadAssetPercentChangeRequestAction. HandleAsync runs HandleRequestAsync and turns API,
 * cancellation and HTTP failures into an ApiException, passes that to the shared error handler,
 * then calls OnError. OnError dispatches LoadAssetPercentChangeRequestFailedAction with the same
 * ids, so the reducers can clear the loading marks set when the request was dispatched.
 */
using System.Collections.Immutable;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.HistoricalService;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetPercentChange;

public class LoadAssetPercentChangeEffect : IApiEffect<LoadAssetPercentChangeRequestAction>
{
    private readonly IState<IndividualState> _individualState;
    private readonly HistoricalServiceClient _client;

    public async Task HandleRequestAsync(LoadAssetPercentChangeRequestAction action, IDispatcher dispatcher)
    {
        var request = new GetAssetsPriceChangeQuery
        {
            AssetIds = action.AssetIds,
            HomeCurrency = (SupportedFiat)(_individualState.Value.FiatCurrency.Value)
        };
        
        var resp = await _client.GetPrices24HoursChangeAsync(request);
        
        // ToImmutableDictionary throws on a repeated AssetId, so each returned item must name a
        // distinct asset.
        dispatcher.Dispatch(
            new LoadAssetPercentChangeAction(
                resp.ToImmutableDictionary(
                    k => k.AssetId,
                    v => v.Percentage.ToDouble())));
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadAssetPercentChangeRequestAction action, IDispatcher dispatcher)
    {
        // Dispatched whether or not wasErrorCodeHandled is true.
        dispatcher.Dispatch(new LoadAssetPercentChangeRequestFailedAction(action.AssetIds));
        return ValueTask.CompletedTask;
    }

    public LoadAssetPercentChangeEffect(
        IState<IndividualState> individualState,
        HistoricalServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualState = individualState;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    private IApiRequestErrorHandler _apiRequestErrorHandler;

    /// <summary>
    /// Fluxor calls this to pick which dispatched actions reach HandleAsync.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action) => action is LoadAssetPercentChangeRequestAction;

    async Task IEffect.HandleAsync(
        object action,
        IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((LoadAssetPercentChangeRequestAction)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasErrorCodeHandled, (LoadAssetPercentChangeRequestAction)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A TaskCanceledException wrapping a TimeoutException becomes status 408, and any
            // other cancellation becomes 499.
            var isTimedOut = ex.InnerException is TimeoutException;
            var apiException = new ApiException(
                message: ex.Message,
                isTimedOut ? 408 : 499,
                ex);
            
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            
            await OnError(apiException, wasErrorCodeHandled, (LoadAssetPercentChangeRequestAction)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // Transport failures that carry no status code are mapped to 500.
            var apiException = new ApiException(ex.Message, 500, ex);
            
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            
            await OnError(apiException, wasErrorCodeHandled, (LoadAssetPercentChangeRequestAction)action, dispatcher);
        }
    }
}
