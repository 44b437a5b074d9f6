/*
 * Resolves a duplicate-transactions import step by deserializing the feature's JSON context,
 * showing DuplicateTransactionsModal with it and awaiting the user's choice. A CancelImport choice
 * ends the import by throwing OperationCanceledException; any other result is returned to the
 * caller serialized as JSON.
 */
using DorvoVan.Messaging.TransactionsService.Features.Import.File.DuplicateTransactions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using System.Text.Json;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Features.File.DuplicateTransactions;

public class DuplicateTransactionsHandler : IImportFeatureHandler
{
    private readonly IModalService _modalService;

    public DuplicateTransactionsHandler(IModalService modalService)
    {
        _modalService = modalService;
    }

    public ImportFeatureType Type => ImportFeatureType.DuplicateTransactions;

    public async Task<string> GetResultAsync(ImportFeature feature)
    {
        // A payload that is the JSON literal null deserializes to null and throws here, so the
        // modal never opens without a context.
        var context = JsonSerializer.Deserialize<Context>(feature.ContextPayload)
                      ?? throw new InvalidOperationException($"Unable deserialize '{typeof(Context)}'");

        var result = await _modalService.Show<DuplicateTransactionsModal, Context, Result>(context,
            DuplicateTransactionsModal.DefaultOptions);

        if (result.Action == DuplicateTransactionsResultAction.CancelImport)
        {
            throw new OperationCanceledException(Constants.UserCancelledMessage);
        }

        return JsonSerializer.Serialize(result);
    }
}
