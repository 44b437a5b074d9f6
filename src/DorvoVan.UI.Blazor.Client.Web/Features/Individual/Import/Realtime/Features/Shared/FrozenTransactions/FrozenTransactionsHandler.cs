/*
 * Handles the frozen-data import step: the feature's JSON context is deserialized,
 * FrozenTransactionsModal is shown with it, and the awaited Result is returned as a JSON string.
 * Clicking Cancel and closing the dialog both produce CancelImport in the modal, and either one
 * aborts the import with OperationCanceledException instead of returning.
 */
using DorvoVan.Messaging.TransactionsService.Features.Import.Shared.FrozenTransactions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using System.Text.Json;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Features.Shared.FrozenTransactions
{
    public class FrozenTransactionsHandler : IImportFeatureHandler
    {
        private readonly IModalService _modalService;

        public FrozenTransactionsHandler(IModalService modalService)
        {
            _modalService = modalService;
        }

        public ImportFeatureType Type => ImportFeatureType.ImportFrozenData;

        public async Task<string> GetResultAsync(ImportFeature feature)
        {
            var context = JsonSerializer.Deserialize<Context>(feature.ContextPayload) 
                ?? throw new InvalidOperationException($"Unable deserialize '{typeof(Context)}'");

            var result = await _modalService.Show<FrozenTransactionsModal, Context, Result>(context, 
                    FrozenTransactionsModal.DefaultOptions);

            // Only CancelImport throws; SkipAffectedTransactions falls through and is serialized
            // for the caller.
            if (result.Action == FrozenTransactionsResultAction.CancelImport)
            {
                throw new OperationCanceledException(Constants.UserCancelledMessage);
            }
            
            return JsonSerializer.Serialize(result);
        }
    }
}
