/*
 * Loads the individual's cost-basis time series from the report service and turns it into a single
 * dashed chart dataset dispatched in LoadCostBasisTimeSeriesAction. The individual id is resolved
 * before the report call. The IEffect entry point translates API, cancellation (408 or 499) and
 * HTTP (500) failures into an ApiException. Each failure goes through the error handler and then
 * OnError, which dispatches LoadCostBasisTimeSeriesRequestFailed so the loading flag is cleared.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.Common.Charts.DataSets;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Portfolio.Enums;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadCostBasisTimeSeries;

public class LoadCostBasisTimeSeriesEffect : IApiEffect<LoadCostBasisTimeSeriesRequestAction>, IEffect
{
    private readonly ReportServiceClient _reportServiceClient;
    private readonly IIndividualProvider _individualProvider;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public async Task HandleRequestAsync(LoadCostBasisTimeSeriesRequestAction action, IDispatcher dispatcher)
    {
        Guid individualId = await _individualProvider.GetIndividualId();
        
        // The cast from TimePeriod to TimeSeriesWindow relies on the two enums sharing underlying
        // values. For example, TimePeriod.Year maps to whichever window has the same number.
        IDictionary<string,CostBasisTimeSeriesModel>? response = await _reportServiceClient
            .GetCostBasisTimeSeriesAsync(individualId, (TimeSeriesWindow)action.TimePeriod);

        dispatcher.Dispatch(new LoadCostBasisTimeSeriesAction(GetChartValues(response!, action.TimePeriod)));
    }

    /// <summary>
    /// The failure action is dispatched whether or not the error handler dealt with the code, so
    /// the chart never stays in the loading state after a failed call.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadCostBasisTimeSeriesRequestAction action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new LoadCostBasisTimeSeriesRequestFailed());
        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Each dictionary entry becomes one point. The key is parsed as an Int64 X value, so "42"
    /// gives X = 42, and a non-numeric key makes Convert throw FormatException. Points follow the
    /// dictionary's enumeration order.
    /// </summary>
    private static DataSetItem GetChartValues(
        IDictionary<string,CostBasisTimeSeriesModel> response,
        TimePeriod timePeriod) =>
        new()
        {
            Id = "Cost Basis",
            Data = response.Select(x => new DataPoint
            {
                X = Convert.ToInt64(x.Key),
                Y = x.Value.CostBasis.ToDouble()
            })
                .ToArray(),
            BorderColor = "#FEBB01",
            BackgroundColor = "#FEBB01",
            BorderDash = new[] { "3", "3" },
            Tension = timePeriod is TimePeriod.Month or TimePeriod.Week ? 0.2 : 0,
            Interpolate = true,
            ShowLine = true
        };

    public LoadCostBasisTimeSeriesEffect(ReportServiceClient reportServiceClient, IIndividualProvider individualProvider,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _reportServiceClient = reportServiceClient;
        _individualProvider = individualProvider;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    bool IEffect.ShouldReactToAction(object action) => action is LoadCostBasisTimeSeriesRequestAction;

    /// <summary>
    /// The cast is valid because ShouldReactToAction admits only
    /// LoadCostBasisTimeSeriesRequestAction.
    /// </summary>
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((LoadCostBasisTimeSeriesRequestAction)action, dispatcher);
        }
        catch (ApiException ex)
        {
            bool wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await ((IApiEffect<LoadCostBasisTimeSeriesRequestAction>)this)
                .OnError(ex, wasErrorCodeHandled, (LoadCostBasisTimeSeriesRequestAction)action, dispatcher);
        }
        catch (TaskCanceledException canceledException)
        {
            var ex = new ApiException(canceledException.Message,
                canceledException.InnerException is TimeoutException ? 408 : 499, canceledException);
            bool wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await ((IApiEffect<LoadCostBasisTimeSeriesRequestAction>)this)
                .OnError(ex, wasErrorCodeHandled, (LoadCostBasisTimeSeriesRequestAction)action, dispatcher);
        }
        catch (HttpRequestException requestException)
        {
            var ex = new ApiException(requestException.Message, 500, requestException);
            bool wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await ((IApiEffect<LoadCostBasisTimeSeriesRequestAction>)this)
                .OnError(ex, wasErrorCodeHandled, (LoadCostBasisTimeSeriesRequestAction)action, dispatcher);
        }
    }
}
