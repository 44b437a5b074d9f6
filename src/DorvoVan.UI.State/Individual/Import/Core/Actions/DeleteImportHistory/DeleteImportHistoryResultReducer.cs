/*
 * Removes an import history entry once its deletion is reported as done. The pending operation
 * named by the action supplies the account and the entry id. The entry is filtered out of that
 * account's history, the history is stored back and the operation is dropped. If the operation,
 * the account history or its value is missing, the state stays unchanged and the operation remains
 * recorded.
 */
using Fluxor;
using System.Linq;
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.DeleteImportHistory;

public class DeleteImportHistoryResultReducer : Reducer<ImportState, DeleteImportHistoryResultAction>
{
    public override ImportState Reduce(ImportState state, DeleteImportHistoryResultAction action)
    {
        state.Operations.TryGetValue(action.OperationId, out ImportHistoryOperation? operation);
        if (operation == null || !state.ImportHistory.ContainsKey(operation.AccountId))
        {
            return state;
        }

        state.ImportHistory.TryGetValue(operation.AccountId, out var importHistoryResource);
        if (importHistoryResource?.Value == null)
        {
            return state;
        }

        // If no entry has the id, the history keeps its entries but the operation is still
        // removed. The result is sorted with the element type's default comparer.
        var importHistory = importHistoryResource.Value.Where(o => o.Id != operation.ImportHistoryId).ToImmutableSortedSet();
        return state with
        {
            ImportHistory = state.ImportHistory.SetItem(operation.AccountId, importHistoryResource with { Value = importHistory }),
            Operations = state.Operations.Remove(action.OperationId)
        };
    }
}
