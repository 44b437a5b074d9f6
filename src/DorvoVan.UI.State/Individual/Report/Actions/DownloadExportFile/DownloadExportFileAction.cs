/*
 * Downloads an export file for a report and saves it in the browser. A
 * DownloadExportFileActionRequest marks the export entry Loading in ReportState. The effect then
 * fetches the file for the current individual and buffers it in memory. It passes the file to the
 * JS runtime under a name built from the export type and the selected report's year. A success or
 * failure action follows, and either one sets the entry back to Loaded. The request's
 * TaskCompletionSource reports the outcome to the caller. Transport and API exceptions are mapped
 * to ApiException, passed to the shared error handler, and then to OnError.
 */
using DorvoVan.Common;
using DorvoVan.UI.API.Clients;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using ExportStatusResult = DorvoVan.UI.State.Features.Individual.Report.Models.ExportStatusResult;
using ExportType = DorvoVan.Common.ExportType;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.DownloadExportFile;

public record DownloadExportFileAction
{
    public required Guid ReportId { get; init; }
    public required ExportStatusResult ExportStatusResult { get; init; }
}

/// <summary>
/// Carries a TaskCompletionSource so the dispatching code can await the outcome. It is completed
/// with true or false, or faulted for unmapped exceptions.
/// </summary>
public record DownloadExportFileActionRequest : DorvoVan.UI.State.Abstractions.IActionResult<bool>
{
    public Guid ReportId { get; init; }
    public required ExportStatusResult ExportStatusResult { get; init; }
    public TaskCompletionSource<bool> Result { get; init; } = new();
}

public record DownloadExportFileRequestFailed
{
    public Guid ReportId { get; init; }
    public required ExportStatusResult ExportStatusResult { get; init; }
}

public class DownloadExportFileEffect(
    ReportServiceClient reportService,
    IState<ReportState> reportState,
    IIndividualProvider individualProvider,
    IJSRuntimeService jsRuntime,
    ILogger<DownloadExportFileEffect> logger,
    IApiRequestErrorHandler apiRequestErrorHandler)
    : Infrastructure.Effects.IApiEffect<DownloadExportFileActionRequest>, IEffect
{
    /// <summary>
    /// The individual lookup and the service call sit outside the local try. Exceptions from them
    /// reach IEffect.HandleAsync, where they are mapped to ApiException. Only buffering and JS
    /// failures are caught below.
    /// </summary>
    public async Task HandleRequestAsync(DownloadExportFileActionRequest action, IDispatcher dispatcher)
    {
        var individualId = await individualProvider.GetIndividualId();

        var response = await reportService.DownloadExportFileAsync(
            individualId,
            action.ReportId,
            action.ExportStatusResult.FileId
        );

        try
        {
            // The whole response is copied into memory and rewound to position 0. Without the
            // rewind, the stream reference would be read from its end.
            await using var ms = new MemoryStream();
            await response.Stream.CopyToAsync(ms);
            ms.Seek(0, SeekOrigin.Begin);

            using var streamRef = new DotNetStreamReference(ms, false);

            // The export type's description string is passed as the fallback name for types not
            // listed in GetFileName.
            var fileName = GetFileName(action.ExportStatusResult.ExportType, action.ExportStatusResult.ExportType.ToDescriptionString());

            var result = await jsRuntime.DownloadFileFromStream(fileName, streamRef);

            // A false result from the JS download is treated as a failure, the same as an
            // exception.
            if (result)
            {
                dispatcher.Dispatch(new DownloadExportFileAction
                {
                    ReportId = action.ReportId,
                    ExportStatusResult = action.ExportStatusResult
                });
            }
            else
            {
                dispatcher.Dispatch(new DownloadExportFileRequestFailed
                {
                    ReportId = action.ReportId,
                    ExportStatusResult = action.ExportStatusResult
                });
            }
            // TrySetResult is used so that completing an already completed source does not throw.
            action.Result.TrySetResult(result);
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Failed to download report");
            dispatcher.Dispatch(new DownloadExportFileRequestFailed
            {
                ReportId = action.ReportId,
                ExportStatusResult = action.ExportStatusResult
            });
            action.Result.TrySetResult(false);
        }
    }

    /// <summary>
    /// Receives the ApiException after the shared error handler has run. It marks the download
    /// failed and resolves the caller with false, whether or not the error code was handled.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, DownloadExportFileActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new DownloadExportFileRequestFailed
        {
            ReportId = action.ReportId,
            ExportStatusResult = action.ExportStatusResult
        });
        action.Result.TrySetResult(false);
        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Fluxor calls these explicit IEffect members. Only DownloadExportFileActionRequest reaches
    /// HandleAsync.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action) => action is DownloadExportFileActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((DownloadExportFileActionRequest)action, dispatcher);
        }
        catch (ApiException ex)
        {
            await HandleApiErrorAsync(ex, (DownloadExportFileActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A cancellation wrapping a TimeoutException becomes status 408. Any other
            // cancellation becomes 499.
            var statusCode = ex.InnerException is TimeoutException ? 408 : 499;
            await HandleApiErrorAsync(new ApiException(ex.Message, statusCode, ex), (DownloadExportFileActionRequest)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            await HandleApiErrorAsync(new ApiException(ex.Message, 500, ex), (DownloadExportFileActionRequest)action, dispatcher);
        }
        catch (Exception ex)
        {
            ((DownloadExportFileActionRequest)action).Result?.TrySetException(ex);
            // Exceptions that are not mapped fault the caller's task and are then rethrown to
            // Fluxor.
            throw;
        }
    }

    private async Task HandleApiErrorAsync(ApiException ex, DownloadExportFileActionRequest action, IDispatcher dispatcher)
    {
        var wasErrorCodeHandled = await apiRequestErrorHandler.TryHandleError(ex, false);
        await OnError(ex, wasErrorCodeHandled, action, dispatcher);
    }

    /// <summary>
    /// The year comes from the currently selected report, not from the action's ReportId, and it is
    /// empty when nothing is selected. For example, IrsForm8949LongTerm with year 2022 gives "Long
    /// Term Gains (2022).csv". An unlisted type with description "X" gives "X (2022).csv".
    /// </summary>
    private string GetFileName(ExportType? exportType, string optionalFileName)
    {
        var taxYear = reportState.Value.SelectedReport?.Year;

        return exportType switch
        {
            ExportType.IrsSchedule1 => $"Capital Gains ({taxYear}).zip",
            ExportType.IrsForm8949LongTerm => $"Long Term Gains ({taxYear}).csv",
            ExportType.IrsForm8949ShortTerm => $"Short Term Gains ({taxYear}).csv",
            ExportType.ViewTransactionsIncome => $"Income ({taxYear}).csv",
            ExportType.ViewTransactionsAuditTrail => $"Audit Trail ({taxYear}).csv",
            ExportType.FileImportTurboTaxOnline => $"TurboTax Online ({taxYear}).csv",
            ExportType.FileImportTaxAct => $"TaxAct ({taxYear}).csv",
            ExportType.FileImportTaxSlayer => $"TaxSlayer ({taxYear}).csv",
            ExportType.FileImportTurboTaxDesktopTxf => $"TurboTax Desktop (TXF) ({taxYear}).txf",
            ExportType.FileImportHrBlockDesktopTxf => $"H&R Block Desktop (TXF) ({taxYear}).txf",
            ExportType.IrsForm8949 => $"IRS Form 8949 ({taxYear}).pdf",
            ExportType.IrsCombinedDocument => $"IRS Forms ({taxYear}).zip",
            ExportType.IrsSchedule8949 => $"IRS Schedule D ({taxYear}).pdf",
            ExportType.AtoSchedule => $"ATO Tax Return for Individuals (Supplementary Section) ({taxYear}).pdf",
            ExportType.CraSchedule => $"CRA Schedule 3 ({taxYear}).pdf",
            ExportType.CraScheduleAndTaxReturn => $"CRA Income Tax and Benefit Return ({taxYear}).zip",
            ExportType.IrdSchedule3 => $"IRD Individual Income Tax Return IR3 ({taxYear}).pdf",
            ExportType.HmrcCapitalGainsForm => $"HMRC Capital Gains Tax summary ({taxYear}).pdf",
            _ => $"{optionalFileName} ({taxYear}).csv",
        };
    }
}

/// <summary>
/// Marks the export entry for (ReportId, ExportType) as Loading. If no entry exists for that key,
/// the state is returned unchanged and no entry is added.
/// </summary>
public class DownloadExportFileRequestReducer : Reducer<ReportState, DownloadExportFileActionRequest>
{
    public override ReportState Reduce(ReportState state, DownloadExportFileActionRequest action)
    {
        var key = (action.ReportId, action.ExportStatusResult.ExportType);

        if (!state.ExportStatusResults.ContainsKey(key))
        {
            return state;
        }

        var reportExportValues = state.ExportStatusResults[key] with
        {
            LoadingValue = LoadingValue.Loading
        };

        return state with
        {
            ExportStatusResults = state.ExportStatusResults
                .SetItem(key, reportExportValues)
        };
    }
}

/// <summary>
/// On success, the existing entry is set back to Loaded. Unknown keys leave the state unchanged.
/// </summary>
public class DownloadExportFileReducer : Reducer<ReportState, DownloadExportFileAction>
{
    public override ReportState Reduce(ReportState state, DownloadExportFileAction action)
    {
        var key = (action.ReportId, action.ExportStatusResult.ExportType);

        if (!state.ExportStatusResults.ContainsKey(key))
        {
            return state;
        }

        var reportExportValues = state.ExportStatusResults[key] with
        {
            LoadingValue = LoadingValue.Loaded
        };

        return state with
        {
            ExportStatusResults = state.ExportStatusResults
                .SetItem(key, reportExportValues)
        };
    }
}

/// <summary>
/// Failure also sets the entry to Loaded, so in this state the only effect of a failure is that the
/// entry stops loading.
/// </summary>
public class DownloadExportFileFailedReducer : Reducer<ReportState, DownloadExportFileRequestFailed>
{
    public override ReportState Reduce(ReportState state, DownloadExportFileRequestFailed action)
    {
        var key = (action.ReportId, action.ExportStatusResult.ExportType);

        if (!state.ExportStatusResults.ContainsKey(key))
        {
            return state;
        }

        var reportExportValues = state.ExportStatusResults[key] with
        {
            LoadingValue = LoadingValue.Loaded
        };

        return state with
        {
            ExportStatusResults = state.ExportStatusResults
                .SetItem(key, reportExportValues)
        };
    }
}
