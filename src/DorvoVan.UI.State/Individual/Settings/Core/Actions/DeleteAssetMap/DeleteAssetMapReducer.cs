/*
 * Applies a confirmed deletion. It marks the settings state as loaded and returns a copy whose
 * asset map dictionary lacks the entry keyed by the action's Id.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.DeleteAssetMap;

public class DeleteAssetMapReducer : Reducer<SettingsState, DeleteAssetMapAction>
{
    public override SettingsState Reduce(SettingsState state, DeleteAssetMapAction action)
        => state with
        {
            LoadingValue = LoadingValue.Loaded,
            AssetMapDictionary = state.AssetMapDictionary.Remove(action.Id),
        };
}
