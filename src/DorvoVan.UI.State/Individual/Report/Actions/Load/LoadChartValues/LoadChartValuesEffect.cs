/*
 * Loads a report's capital-gains time series over the whole range when a LoadReportRequestAction
 * is dispatched. It shapes the series into a single chart dataset and dispatches
 * LoadChartValuesAction. It reacts to the same request action as the category and income effects,
 * so each effect makes its own service call. Failures are converted and routed through the error
 * handler and OnError in the same way as in those effects.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.Common.Charts.DataSets;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReport;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using Fluxor;
using System.Net.Http;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadChartValues;

public class LoadChartValuesEffect : IApiEffect<LoadReportRequestAction>
{
    private readonly IIndividualProvider _individualProvider;

    private readonly ReportServiceClient _client;

    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public async Task HandleRequestAsync(LoadReportRequestAction action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();

        // The span is fixed to All because the request action carries no range.
        const ChartTimeSpan ALL_TIME = ChartTimeSpan.All;
        var result = await _client.GetTimeSeriesCapitalGainsAsync(individualId, action.SelectedReportId, ALL_TIME);

        var chartValues = GetChartValues(result);
        
        // Carries the request's id so the reducer can find the matching ReportData entry.
        dispatcher.Dispatch(new LoadChartValuesAction()
        {
            SelectedReportId = action.SelectedReportId,
            ChartValues = chartValues
        });
    }

    /// <summary>
    /// Builds a ChartValues that holds one line dataset. An empty response gives a dataset with an
    /// empty Data array.
    /// </summary>
    private ChartValues GetChartValues(IDictionary<string,CapitalGainDataPoint> response)
    {
        var values = new ChartValues();

        values.Data = new Data()
        {
            Datasets =
            [
                new DataSetItem()
                {
                    // Points follow the dictionary's enumeration order and are not sorted here.
                    // Each key is parsed with Convert.ToInt64, so the key "42" becomes X = 42. A
                    // non-numeric key throws FormatException, which HandleAsync does not catch.
                    Id = "capitalGains",
                    Data = response.Select(x => new DataPoint()
                    {
                        X = Convert.ToInt64(x.Key),
                        Y = x.Value.CapitalGain.ToDouble()
                    }).ToArray(),
                    BorderColor = "#00A4F3",
                    BackgroundColor = "#00A4F3",
                    BorderDash = [""],
                    Tension = 0,
                    Interpolate = true,
                    ShowLine = true,
                }
            ],
        };
        
        // LoadingValue is not set here; the reducer marks it Loaded when it stores the values.
        return values;
    }

    public LoadChartValuesEffect(IIndividualProvider individualProvider,
        ReportServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    bool IEffect.ShouldReactToAction(object action) => action is LoadReportRequestAction;
    
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((LoadReportRequestAction)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var willHandle = await _apiRequestErrorHandler.TryHandleError(ex);
            await ((IApiEffect<LoadReportRequestAction>)this).OnError(ex, willHandle, (LoadReportRequestAction)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A timeout becomes 408 and any other cancellation 499; any HttpRequestException
            // becomes 500.
            var isTimedOut = ex.InnerException is TimeoutException;
            var apiException = new ApiException(ex.Message, isTimedOut ? 408 : 499, ex);
            var willHandle = await _apiRequestErrorHandler.TryHandleError(apiException);
            await ((IApiEffect<LoadReportRequestAction>)this).OnError(apiException, willHandle, (LoadReportRequestAction)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            var apiException = new ApiException(ex.Message, 500, ex);
            var willHandle = await _apiRequestErrorHandler.TryHandleError(apiException);
            await ((IApiEffect<LoadReportRequestAction>)this).OnError(apiException, willHandle, (LoadReportRequestAction)action, dispatcher);
        }
    }
}
