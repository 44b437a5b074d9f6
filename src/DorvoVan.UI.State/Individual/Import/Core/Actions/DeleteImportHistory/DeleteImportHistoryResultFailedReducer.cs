/*
 * Restores an import history entry after its deletion failed. The action's operation id is looked
 * up among pending operations to find the account and the history entry. That entry's LoadingValue
 * goes back to Loaded and the operation is removed. If the operation, the account's history or its
 * value is missing, the state is returned unchanged and the operation stays recorded.
 */
using Fluxor;
using System.Linq;
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.DeleteImportHistory;

public class DeleteImportHistoryResultFailedReducer : Reducer<ImportState, DeleteImportHistoryResultFailedAction>
{
    public override ImportState Reduce(ImportState state, DeleteImportHistoryResultFailedAction action)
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

        // Only the entry with the matching id is replaced; the others are reused as they are. The
        // rebuilt set is sorted with the element type's default comparer.
        var importHistory = importHistoryResource.Value.Select((o) => 
            o.Id == operation.ImportHistoryId
            ? o with { LoadingValue = LoadingValue.Loaded }
            : o
        ).ToImmutableSortedSet();

        return state with
        {
            ImportHistory = state.ImportHistory.SetItem(operation.AccountId, importHistoryResource with { Value = importHistory }),
            Operations = state.Operations.Remove(action.OperationId)
        };
    }
}
