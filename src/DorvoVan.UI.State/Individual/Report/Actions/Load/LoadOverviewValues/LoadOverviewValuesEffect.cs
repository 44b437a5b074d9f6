/*
 * Fetches a report's summary when a LoadReportRequestAction is dispatched, and turns the outcome
 * into an overview-values action. HandleAsync wraps HandleRequestAsync. It maps cancellations and
 * HTTP transport failures onto ApiException status codes, passes each one to the shared error
 * handler, and then calls OnError. OnError decides between two outcomes: an empty overview that
 * needs a purchase, or a failure action. LoadReportEffect reacts to the same request action, so
 * the summary and the report details are fetched as separate calls for one request.
 */
using Fluxor;
using DorvoVan.UI.State.Abstractions;

using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReport;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using Microsoft.Extensions.Logging;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadOverviewValues;

public class LoadOverviewValuesEffect : IApiEffect<LoadReportRequestAction>
{
    private readonly IAdapter<OverviewValues, ReportSummaryResponse> _overviewValuesAdapter;
    private readonly IIndividualProvider _individualProvider;
    private readonly ReportServiceClient _client;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    /// <summary>
    /// Resolves the current individual first, because the summary endpoint needs both that id and
    /// the report id.
    /// </summary>
    public async Task HandleRequestAsync(LoadReportRequestAction action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();

        var response = await _client.GetReportSummaryAsync(individualId, action.SelectedReportId);

        dispatcher.Dispatch(new LoadOverviewValuesAction
        {
            SelectedReportId = action.SelectedReportId,
            OverviewValues = _overviewValuesAdapter.ToLocal(response),
            RequiresPurchase = response.RequirePurchase
        });
    }

    /// <summary>
    /// The only branching here is on the status code, and every path dispatches exactly one action
    /// keyed by the request's report id.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadReportRequestAction action,
        IDispatcher dispatcher)
    {
        // HTTP 402 is treated as a locked report rather than a failure: an adapter-built overview
        // from an empty response is stored with RequiresPurchase forced to true.
        if (ex.StatusCode == 402)
        {
            dispatcher.Dispatch(new LoadOverviewValuesAction
            {
                SelectedReportId = action.SelectedReportId,
                OverviewValues = _overviewValuesAdapter.ToLocal(new ReportSummaryResponse()),
                RequiresPurchase = true
            });
        }
        else
        {
            // Any other status, including the 408, 499 and 500 values built in HandleAsync, ends
            // in the failure action, whose reducer only clears the loading flag.
            dispatcher.Dispatch(new LoadOverviewValuesRequestFailed
            {
                SelectedReportId = action.SelectedReportId
            });
        }

        return ValueTask.CompletedTask;
    }

    public LoadOverviewValuesEffect(
        IAdapter<OverviewValues, ReportSummaryResponse> overviewValuesAdapter,
        IIndividualProvider individualProvider, ReportServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _overviewValuesAdapter = overviewValuesAdapter;
        _individualProvider = individualProvider;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public bool ShouldReactToAction(object action)
    {
        return action is LoadReportRequestAction;
    }

    /// <summary>
    /// Callers are expected to check ShouldReactToAction first, because the casts below throw for
    /// any other action type.
    /// </summary>
    public async Task HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((LoadReportRequestAction)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasErrorCodeHandled, (LoadReportRequestAction)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A cancellation whose inner exception is a TimeoutException becomes 408 (Request
            // Timeout); any other cancellation becomes 499.
            var isTimeout = ex.InnerException is TimeoutException;
            var apiEx = new ApiException(
                ex.Message,
                isTimeout ? 408 : 499,
                ex);

            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiEx, false);
            await OnError(apiEx, wasErrorCodeHandled, (LoadReportRequestAction)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // Transport-level failures carry no response status, so they are all reported as 500.
            var apiEx = new ApiException(
                ex.Message,
                500,
                ex);

            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiEx, false);
            await OnError(apiEx, wasErrorCodeHandled, (LoadReportRequestAction)action, dispatcher);
        }
    }
}
