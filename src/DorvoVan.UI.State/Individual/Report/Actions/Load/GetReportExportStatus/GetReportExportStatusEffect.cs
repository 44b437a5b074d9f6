/*
 * Fetches an export's status for the current individual when a GetReportExportStatusActionRequest
 * is dispatched, stores it through a GetReportExportStatusAction, and completes the request's
 * Result. IEffect.HandleAsync wraps HandleRequestAsync. It turns API, cancellation and HTTP
 * failures into ApiException and passes them to the shared error handler, after which OnError
 * completes Result with Failed. Any other exception faults Result and is rethrown, so a waiting
 * caller still resumes.
 */
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Report.Enums;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using ExportStatus = DorvoVan.UI.State.Features.Individual.Report.Enums.ExportStatus;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.GetReportExportStatus;

public class GetReportExportStatusEffect : IApiEffect<GetReportExportStatusActionRequest>, IEffect
{
    private readonly ReportServiceClient _reportService;
    private readonly IIndividualProvider _individualProvider;
    /// <summary>
    /// Converts between the local export status model and the API client's model; only ToLocal is
    /// used here.
    /// </summary>
    private readonly IAdapter<Models.ExportStatusResult, API.Clients.ReportService.ExportStatusResult> _adapter;
    private API.Clients.Abstractions.IApiRequestErrorHandler _apiRequestErrorHandler;

    public GetReportExportStatusEffect(
        ReportServiceClient reportService,
        IIndividualProvider individualProvider,
        IAdapter<Models.ExportStatusResult, API.Clients.ReportService.ExportStatusResult> adapter,
        API.Clients.Abstractions.IApiRequestErrorHandler apiRequestErrorHandler
    )
    {
        _reportService = reportService;
        _individualProvider = individualProvider;
        _adapter = adapter;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(GetReportExportStatusActionRequest action, IDispatcher dispatcher)
    {
        var currentUserId = await _individualProvider.GetIndividualId();
        var exportStatusResult = await _reportService.GetExportStatusAsync(currentUserId, action.ReportId, action.ExportFileId);
        // The adapted status is what the awaiting caller receives.
        var result = _adapter.ToLocal(exportStatusResult);
        dispatcher.Dispatch(new GetReportExportStatusAction
        {
            ExportStatusResult = _adapter.ToLocal(exportStatusResult),
            ReportId = action.ReportId
        });

        // Result is completed only after dispatching, with false because no error path was taken.
        // A null Result is skipped, and TrySetResult leaves an already completed Result unchanged.
        action.Result?.TrySetResult((result.Status, false));
    }

    /// <summary>
    /// Every API error yields Failed together with the error handler's verdict, so a caller
    /// awaiting Result is released instead of left waiting.
    /// </summary>
    public ValueTask OnError(API.Clients.Exceptions.ApiException ex, bool wasErrorCodeHandled, GetReportExportStatusActionRequest action, IDispatcher dispatcher)
    {
        action.Result?.TrySetResult((ExportStatus.Failed, wasErrorCodeHandled));
        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Only request actions pass this check, which keeps the cast in HandleAsync valid.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action) => action is GetReportExportStatusActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (GetReportExportStatusActionRequest)action;
        try
        {
            await HandleRequestAsync(request, dispatcher);
        }
        catch (ApiException exception)
        {
            await ReportErrorAsync(exception, request, dispatcher);
        }
        catch (TaskCanceledException exception)
        {
            // A cancellation wrapping a TimeoutException, as an HttpClient timeout does, maps to
            // 408. Any other cancellation maps to 499.
            var statusCode = exception.InnerException is TimeoutException ? 408 : 499;
            await ReportErrorAsync(new ApiException(exception.Message, statusCode, exception), request, dispatcher);
        }
        catch (HttpRequestException exception)
        {
            // HTTP request failures are reported with status 500.
            await ReportErrorAsync(new ApiException(exception.Message, 500, exception), request, dispatcher);
        }
        catch (Exception exception)
        {
            // Faults the awaiting caller before rethrowing, so an unexpected error does not leave
            // it waiting forever.
            request.Result?.TrySetException(exception);
            throw;
        }
    }

    /// <summary>
    /// The shared handler sees the error first, and its verdict is then handed to OnError.
    /// </summary>
    private async Task ReportErrorAsync(ApiException exception, GetReportExportStatusActionRequest action, IDispatcher dispatcher)
    {
        var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(exception, false);
        await ((IApiEffect<GetReportExportStatusActionRequest>)this).OnError(exception, wasErrorCodeHandled, action, dispatcher);
    }
}
