/*
 * Fetches a report's details when a LoadReportRequestAction is dispatched. It hands the adapted
 * result to the store and also requests billing tier progress for the report's year. HandleAsync
 * sends every failure through the shared error handler and then the interface's OnError. It maps
 * cancellations to 408 or 499 and transport failures to 500, the same mapping
 * LoadOverviewValuesEffect uses. The class declares no OnError of its own, which is why each catch
 * block casts to the interface to reach it.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;

using DorvoVan.UI.State.Extensions;
using DorvoVan.UI.State.Features.Individual.Billing.Actions.LoadBillingTierProgress;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using Microsoft.Extensions.Logging;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReport;

public class LoadReportEffect : IApiEffect<LoadReportRequestAction>
{
    private readonly IIndividualProvider _individualProvider;
    private readonly IAdapter<ReportData, ReportResponse> _reportDataAdapter;
    private readonly ReportServiceClient _client;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    /// <summary>
    /// The individual id is resolved before the call because the details endpoint is scoped to both
    /// the individual and the report.
    /// </summary>
    public async Task HandleRequestAsync(LoadReportRequestAction action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();

        var response = await _client.GetReportDetailsAsync(
            individualId, action.SelectedReportId);

        // Both actions are built from the same response, so the billing request always uses the
        // year the server returned for this report, not any year cached in state.
        dispatcher.BulkDispatch(
            new LoadReportAction
            {
                SelectedReportId = action.SelectedReportId,
                ReportData = _reportDataAdapter.ToLocal(response)
            },
            new LoadBillingTierProgressActionRequest(response.ReportYear)
        );
    }

    public LoadReportEffect(IIndividualProvider individualProvider,
        IAdapter<ReportData, ReportResponse> reportDataAdapter,
        ReportServiceClient client, IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _reportDataAdapter = reportDataAdapter;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public bool ShouldReactToAction(object action)
    {
        return action is LoadReportRequestAction;
    }

    /// <summary>
    /// The casts assume ShouldReactToAction has already accepted the action.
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
            await ((IApiEffect<LoadReportRequestAction>)this).OnError(ex, wasErrorCodeHandled, (LoadReportRequestAction)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // Only a cancellation caused by a timeout counts as 408; caller-side cancellations
            // become 499.
            var isTimeout = ex.InnerException is TimeoutException;
            var apiEx = new ApiException(
                ex.Message,
                isTimeout ? 408 : 499,
                ex);

            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiEx, false);
            await ((IApiEffect<LoadReportRequestAction>)this).OnError(apiEx, wasErrorCodeHandled, (LoadReportRequestAction)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // Network failures have no status of their own and are all passed on as 500.
            var apiEx = new ApiException(
                ex.Message,
                500,
                ex);

            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiEx, false);
            await ((IApiEffect<LoadReportRequestAction>)this).OnError(apiEx, wasErrorCodeHandled, (LoadReportRequestAction)action, dispatcher);
        }
    }
}
