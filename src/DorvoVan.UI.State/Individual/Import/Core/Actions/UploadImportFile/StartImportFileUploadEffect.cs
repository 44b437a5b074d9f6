/*
 * Uploads a transaction file for an account in two steps: it first asks the transactions service
 * for an import token, then posts the file to the file importer service under that token. The
 * class implements IEffect directly, so HandleAsync wraps the request and turns cancellations and
 * HTTP failures into ApiException values with chosen status codes. Each failure goes to the shared
 * error handler and then to OnError. On success and on failure the action's stream is closed and
 * disposed. The effect dispatches a success action or a failure action, and a failure also
 * dispatches a cancel for that account's import.
 */
using System.Text.RegularExpressions;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.FileImporterService;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.UploadImportFile;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.CancelFileImport;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using ImportToken = DorvoVan.UI.API.Clients.TransactionsService.ImportToken;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.UploadImportFile;

public class StartImportFileUploadEffect : IApiEffect<UploadImportFileAction>
{
    private readonly IIndividualProvider _individualProvider;
    private readonly FileImporterServiceClient _importClient;
    private readonly TransactionsServiceClient _txClient;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public StartImportFileUploadEffect(
        IIndividualProvider individualProvider,
        FileImporterServiceClient importClient,
        TransactionsServiceClient txClient,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _importClient = importClient;
        _txClient = txClient;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(UploadImportFileAction action, IDispatcher dispatcher)
    {
        var command = new CreateImportTokenCommand
        {
          ImportMethod = ImportMethod.File,
          PlatformAccountId = action.AccountId,
          ImportStartDate = action.ImportStartDate,
        };

        var individualId = await _individualProvider.GetIndividualId();
        // The token has to exist before the upload because its Id is passed to ImportAsync; if
        // creating it throws, no file is sent and the exception reaches OnError through
        // HandleAsync.
        ImportToken importToken = await _txClient.CreateImportTokenAsync(individualId, command);

        // For example, "Q1/2024:report%.csv" becomes "Q12024report.csv" before it is wrapped in
        // the FileParameter.
        string sanitizedFileName = SanitizeFileName(action.FileName);

        var fileParameter = new FileParameter(action.Stream, sanitizedFileName, action.ContentType);

        // "UTC" is sent whenever the action carries no time zone.
        await _importClient.ImportAsync(individualId, importToken.Id, fileParameter, action.TimeZone ?? "UTC");

        // Dispose of the stream if it's not null
        if (action.Stream != null)
        {
            // These lines run only after ImportAsync returns; if any earlier call throws, they are
            // skipped and OnError releases the stream instead.
            action.Stream.Close();
            await action.Stream.DisposeAsync();
        }

        dispatcher.Dispatch(new UploadImportFileSucceededAction());
    }

    public async ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, UploadImportFileAction action, IDispatcher dispatcher)
    {
        // Dispose of the stream if it's not null
        if (action.Stream != null)
        {
            action.Stream.Close();
            await action.Stream.DisposeAsync();
        }

        // A 409 Conflict gets its own failure action, separate from every other status code.
        if (ex.StatusCode == 409 /* StatusCode.Conflict */)
        {
            dispatcher.Dispatch(new UploadImportFileFailedInProgressAction());
        }
        else
        {
            dispatcher.Dispatch(new UploadImportFileFailedAction());
        }
        // This cancel is dispatched after either failure action, and wasErrorCodeHandled does not
        // change what OnError dispatches.
        dispatcher.Dispatch(new CancelFileImportAction(action.AccountId));
    }

    bool IEffect.ShouldReactToAction(object action)
    {
        return action is UploadImportFileAction;
    }

    /// <summary>
    /// A TaskCanceledException becomes 408 when its inner exception is a TimeoutException and 499
    /// otherwise, and an HttpRequestException becomes 500. Each is passed to the error handler with
    /// false and then to OnError. Any other exception type is not caught here.
    /// </summary>
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var uploadAction = (UploadImportFileAction)action;
        ApiException ex;
        try
        {
            await HandleRequestAsync(uploadAction, dispatcher);
        }
        catch (ApiException apiException)
        {
            ex = apiException;
            bool handled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, handled, uploadAction, dispatcher);
        }
        catch (TaskCanceledException canceledException)
        {
            bool isTimeout = canceledException.InnerException is TimeoutException;
            ex = new ApiException(canceledException.Message, isTimeout ? 408 : 499, canceledException);
            bool handled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, handled, uploadAction, dispatcher);
        }
        catch (HttpRequestException requestException)
        {
            ex = new ApiException(requestException.Message, 500, requestException);
            bool handled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, handled, uploadAction, dispatcher);
        }
    }

    /// <summary>
    /// A null name is returned as null. Otherwise the name goes through two passes: first the
    /// current platform's invalid file-name characters are removed, then a fixed set including ':',
    /// '*', '?', '%' and '|' is stripped, so those characters are removed on every OS. An empty
    /// name stays empty.
    /// </summary>
    private static string SanitizeFileName(string? fileName)
    {
        if (fileName == null)
        {
            return fileName!;
        }

        // Get the invalid characters for file names in the current system
        string invalidChars = new string(Path.GetInvalidFileNameChars());

        // Create a Regex pattern to match any of the reserved filename characters
        Regex reservedCharsPattern = new Regex(@"[\\/:*?""<>|%]");

        // Remove the invalid characters from the file name
        var sanitizedFileNameArray = fileName.Where(c => !invalidChars.Contains(c)).ToArray();

        // Remove all reserved filename characters from the file name, or if none exist then what was input.
        string sanitizedFileName = reservedCharsPattern.Replace(new string(sanitizedFileNameArray), string.Empty);

        return sanitizedFileName;
    }
}
