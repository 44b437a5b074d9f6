/*
 * Downloads a generated report for the current individual, hands it to the browser as a file and
 * reports the outcome through Fluxor actions. Fluxor calls ShouldReactToAction and then
 * HandleAsync. HandleAsync runs HandleRequestAsync and turns API, cancellation and HTTP failures
 * into an ApiException, which goes first to the shared error handler and then to OnError. A
 * successful browser download dispatches DownloadReportFromEmailAction. A failed browser download,
 * or any caught error, dispatches DownloadReportFromEmailRequestFailed with a message for the
 * report state.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.Infrastructure.Monitoring.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.DownloadReportFromEmail;

public class DownloadReportFromEmailEffect : IApiEffect<DownloadReportFromEmailActionRequest>, IEffect
{
    /// <summary>
    /// Fallback message used when the browser download fails or the API error has no localized
    /// message.
    /// </summary>
    private readonly string _defaultErrorMessage = "There was an error downloading your report. If this problem persists please contact support.";

    private readonly IIndividualProvider _individualProvider;
    private readonly IJSRuntimeService _jsRuntime;
    private readonly ILogger<DownloadReportFromEmailEffect> _logger;
    private readonly ReportServiceClient _client;
    private readonly IErrorEventProcessor _errorEventProcessor;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public DownloadReportFromEmailEffect(IIndividualProvider individualProvider, IJSRuntimeService jsRuntime,
        ILogger<DownloadReportFromEmailEffect> logger, ReportServiceClient client,
        IErrorEventProcessor errorEventProcessor, IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _jsRuntime = jsRuntime;
        _logger = logger;
        _client = client;
        _errorEventProcessor = errorEventProcessor;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(DownloadReportFromEmailActionRequest action, IDispatcher dispatcher)
    {
        // The report is fetched under the current individual, so the request action needs only the
        // report id, format and consolidation choice.
        var individualId = await _individualProvider.GetIndividualId();
        var result = await _client.RetrieveFromCloudAsync(individualId, action.ReportId, action.ExportType, action.Consolidate);

        // The whole response is buffered in memory and rewound to position zero, so the stream
        // reference handed to JavaScript reads the file from its first byte; without the seek,
        // reading would start at the end and yield no bytes.
        await using var ms = new MemoryStream();
        await result.Stream.CopyToAsync(ms);
        ms.Seek(0, SeekOrigin.Begin);

        // Wraps the buffer for JS interop; it is disposed when the method ends, after the browser
        // download call has returned.
        using var streamRef = new DotNetStreamReference(ms);

        // A missing header leaves contentTypeHeaders null, so contentTypeHeader is null and the
        // PDF name is chosen; for example, a first value of application/zip gives IRS Forms.zip,
        // and any other value gives IRS Form 8949.pdf.
        result.Headers.TryGetValue("Content-Type", out var contentTypeHeaders);
        var contentTypeHeader = contentTypeHeaders?.FirstOrDefault();
        var isZip = contentTypeHeader == "application/zip";
        var fileName = isZip ? "IRS Forms.zip" : "IRS Form 8949.pdf";

        // The JS helper reports success as a bool, and a false result is treated as a failure even
        // though the API call itself succeeded.
        if (await _jsRuntime.DownloadFileFromStream(fileName, streamRef))
        {
            dispatcher.Dispatch(new DownloadReportFromEmailAction());
        }
        else
        {
            dispatcher.Dispatch(new DownloadReportFromEmailRequestFailed { Message =_defaultErrorMessage});
        }
    }

    /// <summary>
    /// Only a 404 is tagged with its status code and logged. Every error, 404 or not, ends in a
    /// failure action whose message uses the exception's localized text when there is one and the
    /// default otherwise.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, DownloadReportFromEmailActionRequest action, IDispatcher dispatcher)
    {
        if (ex.StatusCode == 404)
        {
            _errorEventProcessor.ApplyEventData(ex, new Dictionary<LogEventDataLabel, string>
            {
                { LogEventDataLabel.ErrorCode, ex.StatusCode.ToString() }
            });
            _logger.LogError(ex, nameof(DownloadReportFromEmailEffect));
        }

        dispatcher.Dispatch(new DownloadReportFromEmailRequestFailed { Message= ex.GetLocalizedMessage() ?? _defaultErrorMessage });
        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Fluxor asks each registered effect whether it handles an action; this one handles only the
    /// email download request.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action)
    {
        return action is DownloadReportFromEmailActionRequest;
    }

    /// <summary>
    /// All three catch blocks turn the error into an ApiException, so TryHandleError and OnError
    /// always receive the same type; exceptions of other types are not caught here and propagate to
    /// Fluxor.
    /// </summary>
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((DownloadReportFromEmailActionRequest)action, dispatcher);
        }
        catch (ApiException ex)
        {
            bool wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasErrorCodeHandled, (DownloadReportFromEmailActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException canceledException)
        {
            // A cancellation that wraps a TimeoutException is reported as 408; any other
            // cancellation is reported as 499.
            bool isTimeout = canceledException.InnerException is TimeoutException;
            var ex = new ApiException(canceledException.Message, isTimeout ? 408 : 499, canceledException);
            bool wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasErrorCodeHandled, (DownloadReportFromEmailActionRequest)action, dispatcher);
        }
        catch (HttpRequestException requestException)
        {
            // An HttpRequestException is reported as status 500.
            var ex = new ApiException(requestException.Message, 500, requestException);
            bool wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasErrorCodeHandled, (DownloadReportFromEmailActionRequest)action, dispatcher);
        }
    }
}
