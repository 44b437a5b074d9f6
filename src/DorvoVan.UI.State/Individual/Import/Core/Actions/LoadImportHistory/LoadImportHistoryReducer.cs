/*
 * Stores a freshly loaded import history for an account. Each entry is marked Loaded, the entries
 * are rebuilt into a sorted set, and the account's resource is marked Loaded too.
 */
using System.Collections.Immutable;
using System.Linq;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportHistory;

public class LoadImportHistoryReducer : Reducer<ImportState, LoadImportHistoryAction>
{
    public override ImportState Reduce(ImportState state, LoadImportHistoryAction action)
    {
        // with { } makes a shallow copy, so the assignments below change only the new resource and
        // never the one the current state still references.
        var updatedImportHistoryResource = state.ImportHistory.ContainsKey(action.AccountId)
            ? state.ImportHistory[action.AccountId] with { }
            : new Resource<ImmutableSortedSet<Models.ImportHistory>>();

        updatedImportHistoryResource.Value = action.ImportHistory
            .Select(o => o with { LoadingValue = LoadingValue.Loaded })
            .ToImmutableSortedSet();

        updatedImportHistoryResource.LoadingValue = LoadingValue.Loaded;

        return state with
        {
            ImportHistory = state.ImportHistory.SetItem(
                action.AccountId,
                updatedImportHistoryResource)
        };
    }
}
