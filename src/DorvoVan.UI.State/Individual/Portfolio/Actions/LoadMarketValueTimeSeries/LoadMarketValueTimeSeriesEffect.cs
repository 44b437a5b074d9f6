/*
 * Fluxor effect that answers a market-value request by fetching the series for the current
 * individual and dispatching it as a chart dataset. HandleAsync runs the request and turns API,
 * cancellation and HTTP failures into ApiException. Each failure goes first to the shared error
 * handler and then to OnError, which dispatches the failed action so the reducer ends the loading
 * state.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Common.Charts.DataSets;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Portfolio.Enums;
using Fluxor;
using DorvoVan.UI.State.Infrastructure.Effects;
using TimePeriod = DorvoVan.UI.State.Features.Individual.Portfolio.Enums.TimePeriod;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadMarketValueTimeSeries;

public class LoadMarketValueTimeSeriesEffect: IApiEffect<LoadMarketValueTimeSeriesRequestAction>, IEffect
{
    private readonly TransactionsServiceClient _transactionsServiceClient;
    private readonly IIndividualProvider _individualProvider;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public LoadMarketValueTimeSeriesEffect(
        TransactionsServiceClient transactionsServiceClient,
        IIndividualProvider individualProvider,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _transactionsServiceClient = transactionsServiceClient;
        _individualProvider = individualProvider;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(LoadMarketValueTimeSeriesRequestAction action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();

        // The UI period is cast to the client's enum by numeric value, so the two enums must keep
        // matching underlying values.
        var response = await _transactionsServiceClient.GetMarketValueTimeSeriesAsync(individualId, (API.Clients.TransactionsService.TimePeriod)action.TimePeriod);

        var chartValues = GetChartValues(response, action.TimePeriod);

        dispatcher.Dispatch(new LoadMarketValueTimeSeriesAction(chartValues));
    }

    /// <summary>
    /// The failure is dispatched whether or not the shared handler dealt with the error code.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadMarketValueTimeSeriesRequestAction action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new LoadMarketValueTimeSeriesRequestFailed());

        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action) => action is LoadMarketValueTimeSeriesRequestAction;

    /// <summary>
    /// Exceptions of any type other than the three caught below propagate out of this method.
    /// </summary>
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((LoadMarketValueTimeSeriesRequestAction)action, dispatcher);
        }
        catch (ApiException ex)
        {
            await HandleApiErrorAsync(ex, (LoadMarketValueTimeSeriesRequestAction)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A timeout arrives as a cancellation wrapping a TimeoutException and is reported as
            // 408; any other cancellation is given 499.
            var statusCode = ex.InnerException is TimeoutException ? 408 : 499;
            await HandleApiErrorAsync(new ApiException(ex.Message, statusCode, ex), (LoadMarketValueTimeSeriesRequestAction)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // HttpRequestException failures are reported with status 500.
            await HandleApiErrorAsync(new ApiException(ex.Message, 500, ex), (LoadMarketValueTimeSeriesRequestAction)action, dispatcher);
        }
    }

    private async Task HandleApiErrorAsync(ApiException ex, LoadMarketValueTimeSeriesRequestAction action, IDispatcher dispatcher)
    {
        // The shared handler runs first, so its result can be passed on to OnError.
        var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
        await OnError(ex, wasErrorCodeHandled, action, dispatcher);
    }

    /// <summary>
    /// Maps the response into an object to be interpreted by the Chart Component
    /// </summary>
    private static DataSetItem GetChartValues(MarketValueTimeSeriesModel response, TimePeriod timePeriod)
    {
        // The reducer matches on this fixed Id to replace the previous market-value dataset, so
        // each load replaces the series instead of adding another. Each entry becomes a point with
        // X in Unix milliseconds and Y as the market value converted to double; for example, an
        // entry one second after the Unix epoch gives X = 1000.
        return new DataSetItem()
        {
            Id = "Market Value",
            Data = response.Entries
                    .Select(x => new DataPoint
                    {
                        X = x.Timestamp.ToUnixTimeMilliseconds(),
                        Y = x.MarketValue.ToDouble()
                    })
                    .ToArray(),
            BorderColor = "#16B3FF",
            BackgroundColor = "gradient",
            Fill = "origin",
            // If time period is a month or a week, enable tension to make a smooth chart
            Tension = timePeriod is TimePeriod.Month or TimePeriod.Week ? 0.2 : 0.0,
            Interpolate = true,
            ShowLine = true
        };
    }
}
