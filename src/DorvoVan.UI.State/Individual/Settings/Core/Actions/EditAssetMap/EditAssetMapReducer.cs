/*
 * Applies a confirmed edit. It marks settings as loaded and sets the AssetMap under its Id with
 * SetItem, replacing any entry with that key.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.EditAssetMap;

public class EditAssetMapReducer : Reducer<SettingsState, EditAssetMapAction>
{
    public override SettingsState Reduce(SettingsState state, EditAssetMapAction action)
        => state with
        {
            LoadingValue = LoadingValue.Loaded,
            AssetMapDictionary = state.AssetMapDictionary.SetItem(action.AssetMap.Id, action.AssetMap),
        };
}
