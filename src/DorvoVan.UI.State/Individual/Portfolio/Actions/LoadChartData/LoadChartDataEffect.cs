/*
 * Reacts to a chart-data request by fanning it out into a cost-basis request and a market-value
 * request for the same time period. The fan-out finishes synchronously. The IEffect entry point
 * casts the incoming object and wraps the call in error translation before handing off to the
 * error handler and OnError.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.State.Extensions;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadCostBasisTimeSeries;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadMarketValueTimeSeries;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadChartData;

public class LoadChartDataEffect : IApiEffect<LoadChartDataRequestAction>, IEffect
{
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public Task HandleRequestAsync(LoadChartDataRequestAction action, IDispatcher dispatcher)
    {
        // Both actions carry the same TimePeriod, so the two series cover one window. Each is
        // handled by its own effect and reducers.
        dispatcher.BulkDispatch(new LoadCostBasisTimeSeriesRequestAction(action.TimePeriod),
            (new LoadMarketValueTimeSeriesRequestAction(action.TimePeriod)));

        return Task.CompletedTask;
    }

    public LoadChartDataEffect(IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    /// <summary>
    /// This filter is what makes the direct casts in HandleAsync valid.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action) => action is LoadChartDataRequestAction;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        // Any ApiException passes through as is. The other failures are first turned into an
        // ApiException so that one path, TryHandleError followed by OnError, covers every case.
        try
        {
            await HandleRequestAsync((LoadChartDataRequestAction)action, dispatcher);
        }
        catch (ApiException ex)
        {
            bool wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await ((IApiEffect<LoadChartDataRequestAction>)this)
                .OnError(ex, wasErrorCodeHandled, (LoadChartDataRequestAction)action, dispatcher);
        }
        catch (TaskCanceledException canceledException)
        {
            // A cancellation whose inner exception is a TimeoutException is reported as status
            // 408. Any other cancellation is reported as 499.
            var ex = new ApiException(canceledException.Message,
                canceledException.InnerException is TimeoutException ? 408 : 499, canceledException);
            bool wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await ((IApiEffect<LoadChartDataRequestAction>)this)
                .OnError(ex, wasErrorCodeHandled, (LoadChartDataRequestAction)action, dispatcher);
        }
        catch (HttpRequestException requestException)
        {
            // Transport-level failures with no status of their own are reported as 500.
            var ex = new ApiException(requestException.Message, 500, requestException);
            bool wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await ((IApiEffect<LoadChartDataRequestAction>)this)
                .OnError(ex, wasErrorCodeHandled, (LoadChartDataRequestAction)action, dispatcher);
        }
    }
}
