/*
 * Marks an account's import history as Loading when a load is requested, before the effect reaches
 * the service. Existing entries are kept because only LoadingValue changes.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportHistory;

public class LoadImportHistoryRequestReducer
    : Reducer<ImportState, LoadImportHistoryRequestAction>
{
    public override ImportState Reduce(
        ImportState state,
        LoadImportHistoryRequestAction action)
    {
        // An account seen for the first time gets a new Resource, so the map holds an entry for it
        // as soon as a load starts.
        var updatedImportHistoryResource = state.ImportHistory.ContainsKey(action.AccountId)
            ? state.ImportHistory[action.AccountId] with { }
            : new Resource<ImmutableSortedSet<Models.ImportHistory>>();

        updatedImportHistoryResource.LoadingValue = LoadingValue.Loading;


        return state with
        {
            ImportHistory = state.ImportHistory.SetItem(
                action.AccountId,
                updatedImportHistoryResource)
        };
    }
}
