/*
 * Marks the import history entry being deleted as Loading when the request is dispatched, before
 * the effect calls the service. The entry stays Loading until
 * DeleteImportHistoryRequestFailedReducer resets it.
 */
using System.Collections.Immutable;
using System.Linq;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.DeleteImportHistory;

public class DeleteImportHistoryRequestReducer
    : Reducer<ImportState, DeleteImportHistoryRequestAction>
{
    public override ImportState Reduce(
        ImportState state,
        DeleteImportHistoryRequestAction action)
    {
        state.ImportHistory.TryGetValue(action.AccountId, out var importHistory);

        if (importHistory?.Value == null
            || importHistory.Value.All(x => x.Id != action.Id))
            return state;


        // Select swaps only the matching element for a modified copy. ToImmutableSortedSet then
        // rebuilds the set using the records' own ordering, and the set held by the current state
        // is left untouched.
        var importHistoryRecordToDelete = importHistory
            .Value
            .Select(o => o.Id == action.Id
                ? o with { LoadingValue = LoadingValue.Loading }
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
