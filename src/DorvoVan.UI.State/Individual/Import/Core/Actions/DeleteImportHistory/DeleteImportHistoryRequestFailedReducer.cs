/*
 * Reverses the pending state of a delete that failed to start. The matching import history entry
 * for the account has its LoadingValue set back to Loaded, and all other entries pass through
 * unchanged.
 */
using System.Collections.Immutable;
using System.Linq;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.DeleteImportHistory;

public class DeleteImportHistoryRequestFailedReducer
    : Reducer<ImportState, DeleteImportHistoryRequestFailedAction>
{
    public override ImportState Reduce(
        ImportState state,
        DeleteImportHistoryRequestFailedAction action)
    {
        state.ImportHistory.TryGetValue(action.AccountId, out var importHistory);

        // If the account has no history value, or no entry has the requested id, the same state
        // instance is returned and nothing changes.
        if (importHistory?.Value == null
            || importHistory.Value.All(x => x.Id != action.Id))
            return state;

        var importHistoryRecordToDelete = importHistory
            .Value
            .Select(o => o.Id == action.Id
                ? o with { LoadingValue = LoadingValue.Loaded }
                : o)
            .ToImmutableSortedSet();

        var updatedImportHistory = importHistory with
        {
            Value = importHistoryRecordToDelete
        };

        return state with
        {
            ImportHistory = state.ImportHistory.SetItem(
                action.AccountId,
                updatedImportHistory)
        };
    }
}
