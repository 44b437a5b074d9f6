/*
 * Fetches the export statuses of one report for the current individual whenever a
 * LoadReportRequestAction is dispatched. Each service result is adapted to the local
 * ExportStatusResult model, and the results are sent in a LoadReportWideExportStatusAction tagged
 * with the requested report id. It reacts to the report load request itself rather than to an
 * action of its own, so it runs next to any other effect handling that request. Exceptions become
 * ApiException, go to the shared error handler, then reach the interface's OnError.
 */
using System.Collections.Immutable;
using System.Net.Http;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReport;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using ExportStatusResult = DorvoVan.UI.State.Features.Individual.Report.Models.ExportStatusResult;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReportWideExportStatus;

public class LoadReportWideExportStatusEffect :
    IApiEffect<LoadReportRequestAction>
{
    private readonly ReportServiceClient _reportService;
    private readonly IIndividualProvider _individualProvider;
    /// <summary>
    /// Maps the service's ExportStatusResult to the local model of the same name, which is aliased
    /// in the usings.
    /// </summary>
    private readonly IAdapter<ExportStatusResult, DorvoVan.UI.API.Clients.ReportService.ExportStatusResult> _adapter;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public async Task HandleRequestAsync(LoadReportRequestAction action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();
        // The same SelectedReportId goes into the dispatched action, so the reducer can key the
        // results by report.
        var exportStatusResults = await _reportService.GetReportWideExportStatusAsync(individualId, action.SelectedReportId);
        dispatcher.Dispatch(new LoadReportWideExportStatusAction()
        {
            ReportId = action.SelectedReportId, 
            ExportStatusResults = exportStatusResults
                .Select(o => _adapter.ToLocal(o))
                .ToImmutableList()
        });
    }

    public LoadReportWideExportStatusEffect(
        ReportServiceClient reportService,
        IIndividualProvider individualProvider,
        IAdapter<ExportStatusResult, DorvoVan.UI.API.Clients.ReportService.ExportStatusResult> adapter,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _reportService = reportService;
        _individualProvider = individualProvider;
        _adapter = adapter;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    bool IEffect.ShouldReactToAction(object action)
    {
        return action is LoadReportRequestAction;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((LoadReportRequestAction)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex);
            // The class defines no OnError, so the interface's default implementation runs.
            // Default members are reachable only through the interface type, hence the cast.
            await ((IApiEffect<LoadReportRequestAction>)this).OnError(ex, wasErrorCodeHandled, (LoadReportRequestAction)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A timeout inside the cancellation becomes 408 and other cancellations become 499;
            // plain HTTP failures below become 500.
            var code = ex.InnerException is TimeoutException ? 408 : 499;
            var apiEx = new ApiException(ex.Message, code, ex);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiEx);
            await ((IApiEffect<LoadReportRequestAction>)this).OnError(apiEx, wasErrorCodeHandled, (LoadReportRequestAction)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            var apiEx = new ApiException(ex.Message, 500, ex);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiEx);
            await ((IApiEffect<LoadReportRequestAction>)this).OnError(apiEx, wasErrorCodeHandled, (LoadReportRequestAction)action, dispatcher);
        }
    }
}
