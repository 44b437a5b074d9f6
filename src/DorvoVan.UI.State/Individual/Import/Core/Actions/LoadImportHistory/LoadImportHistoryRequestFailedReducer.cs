/*
 * Ends the loading state for an account after a failed history load and keeps whatever entries it
 * already held. An account with no resource gets a new empty one marked Loaded.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportHistory;

public class LoadImportHistoryRequestFailedReducer
    : Reducer<ImportState, LoadImportHistoryRequestFailedAction>
{
    public override ImportState Reduce(
        ImportState state,
        LoadImportHistoryRequestFailedAction action)
    {
        var updatedImportHistoryResource = state.ImportHistory.ContainsKey(action.AccountId)
            ? state.ImportHistory[action.AccountId] with { }
            : new Resource<ImmutableSortedSet<Models.ImportHistory>>();

        // Only LoadingValue changes. Value keeps what the copy held, so a failed refresh does not
        // clear history from an earlier load.
        updatedImportHistoryResource.LoadingValue = LoadingValue.Loaded;


        return state with
        {
            ImportHistory = state.ImportHistory.SetItem(
                action.AccountId,
                updatedImportHistoryResource)
        };
    }
}
