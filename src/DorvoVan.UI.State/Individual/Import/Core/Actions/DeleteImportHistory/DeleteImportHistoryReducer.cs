/*
 * Records a started delete in ImportState.Operations, keyed by the service's operation id and
 * pairing the account with the targeted history entry.
 */
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.DeleteImportHistory;

public class DeleteImportHistoryReducer : Reducer<ImportState, DeleteImportHistoryAction>
{
    public override ImportState Reduce(
        ImportState state,
        DeleteImportHistoryAction action)
    {
        var importHistoryOperation = new ImportHistoryOperation
        {
            AccountId = action.AccountId,
            ImportHistoryId = action.Id
        };


        // SetItem replaces any entry already stored under the same operation id instead of
        // throwing.
        return state with
        {
            Operations = state.Operations.SetItem(
                action.OperationId,
                importHistoryOperation)
        };
    }
}
