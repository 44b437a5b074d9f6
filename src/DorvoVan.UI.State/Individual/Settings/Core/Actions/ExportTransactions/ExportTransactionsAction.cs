/*
 * Defines the request, success and failure actions for exporting transactions, plus the effect
 * that performs the export. The effect resolves the individual id, fetches the export from
 * TransactionsServiceClient, buffers the response in memory and passes it to the JS runtime
 * service as a download named Transactions.csv. The request carries a TaskCompletionSource, so the
 * code that dispatched it can await a bool: the download result on success, or false when OnError
 * runs. Success dispatches ExportTransactionsAction and failure dispatches
 * ExportTransactionsActionRequestFailed, which the reducers use to clear the loading state.
 */
using System.IO;
using System.Threading.Tasks;

using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;

using Fluxor;

using Microsoft.JSInterop;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.ExportTransactions;

public record ExportTransactionsActionRequest : IActionResult<bool>
{
    /// <summary>
    /// Each request gets its own completion source. TrySetResult is used throughout, so a second
    /// completion attempt is ignored instead of throwing.
    /// </summary>
    public TaskCompletionSource<bool> Result { get; init; } = new();
}

public record ExportTransactionsAction;

public record ExportTransactionsActionRequestFailed;

public class ExportTransactionsEffect : IApiEffect<ExportTransactionsActionRequest>
{
    private readonly IIndividualProvider _individualProvider;
    private readonly TransactionsServiceClient _client;
    private readonly IJSRuntimeService _jsRuntime;
    IApiRequestErrorHandler _apiRequestErrorHandler;
    public IApiRequestErrorHandler ApiRequestErrorHandler => _apiRequestErrorHandler;

    public ExportTransactionsEffect(
        IIndividualProvider individualProvider,
        TransactionsServiceClient client,
        IJSRuntimeService jsRuntime,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider; ;
        _client = client;
        _jsRuntime = jsRuntime;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(ExportTransactionsActionRequest action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();

        var response = await _client.ExportTransactionsAsync(individualId, true);

        var ms = new MemoryStream();
        try
        {
            await response.Stream.CopyToAsync(ms);

            // CopyToAsync leaves the position at the end; without rewinding, the stream reference
            // would read zero bytes and the download would be empty.
            ms.Seek(0, SeekOrigin.Begin);

            // With leaveOpen false, disposing the reference also disposes ms. The finally block
            // disposes ms as well, which covers a throw that happens before this line runs.
            using var streamRef = new DotNetStreamReference(stream: ms, leaveOpen: false);

            var result = await _jsRuntime.DownloadFileFromStream("Transactions.csv", streamRef);

            // The success action is dispatched before the awaiting caller is released.
            dispatcher.Dispatch(new ExportTransactionsAction());

            action.Result.TrySetResult(result);
        }
        finally
        {
            if (ms != null)
            {
                await ms.DisposeAsync();
            }
        }

    }

    /// <summary>
    /// Clears the loading state and completes the caller's task with false, so an awaiting caller
    /// is not left waiting after an API error.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, ExportTransactionsActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new ExportTransactionsActionRequestFailed());
        action.Result.TrySetResult(false);

        return ValueTask.CompletedTask;
    }
}
