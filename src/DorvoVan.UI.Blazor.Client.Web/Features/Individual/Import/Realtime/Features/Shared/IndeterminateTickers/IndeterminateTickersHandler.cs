/*
 * Handles the indeterminate-tickers import step by asking the user, through a modal, which asset
 * each ambiguous ticker means. GetResultAsync deserializes the feature's context and decides from
 * the import token state whether skipping is allowed. It then shows IndeterminateTickersModal,
 * waits for it, and serializes the user's selections as the JSON result. Cancelling the modal ends
 * in an OperationCanceledException instead of a result.
 */
using System.Text.Json;
using DorvoVan.Messaging.TransactionsService.Features.Import.Shared.IndeterminateTickers;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using Fluxor;
using ImportFeature = DorvoVan.UI.API.Clients.TransactionsService.ImportFeature;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Features.Shared.IndeterminateTickers;

public class IndeterminateTickersHandler(
    IModalService modalService,
    IState<ImportTokenState> importTokensState) : IImportFeatureHandler
{
    private readonly IState<ImportTokenState> _importTokensState = importTokensState;
    private readonly IModalService _modalService = modalService;

    public ImportFeatureType Type => ImportFeatureType.IndeterminateTickers;

    public async Task<string> GetResultAsync(ImportFeature feature)
    {
        // A payload that deserializes to null stops the step with an InvalidOperationException;
        // malformed JSON throws from JsonSerializer itself.
        var context = JsonSerializer.Deserialize<Context>(feature.ContextPayload) ??
                      throw new InvalidOperationException(
                          $"Unable deserialize '{typeof(Context)}'");

        // Skipping is allowed only when the feature's import token is found in state and its
        // import method is API; an unknown token means no skip.
        var allowSkip = _importTokensState.Value.ImportTokens.TryGetValue(feature.ImportTokenId, out var importToken) &&
                        importToken.ImportMethod == ImportMethodType.API;

        var parameter = new IndeterminateTickersParameter
        {
            Context = context,
            AllowSkip = allowSkip
        };

        // Awaits the modal until it closes, and passes the context and skip flag as its parameter.
        var result = await _modalService
            .Show<IndeterminateTickersModal, IndeterminateTickersParameter, IndeterminateTickersResult>(parameter,
                new ModalOptions
                    {
                        Width = "w-full md:w-1/3",
                        Padding = "p-0",
                        DisableAutoClose = true
                    }
            );

        // A cancelled modal and one that closes without a value both end the step.
        if (result.Value is null || result.Cancelled)
            throw new OperationCanceledException(Constants.UserCancelledMessage);

        var payload = new Result(result.Value.SelectedAssets, false);
        return JsonSerializer.Serialize(payload);
    }
}
