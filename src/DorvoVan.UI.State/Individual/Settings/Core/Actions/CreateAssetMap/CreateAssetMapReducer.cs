/*
 * Stores the created asset map in state under its Id and marks settings as loaded. This ends the
 * loading state that the request reducer started.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.CreateAssetMap;

public class CreateAssetMapReducer : Reducer<SettingsState, CreateAssetMapAction>
{
    public override SettingsState Reduce(SettingsState state, CreateAssetMapAction action) => state with
    {
        LoadingValue = LoadingValue.Loaded,
        AssetMapDictionary = state.AssetMapDictionary.SetItem(action.AssetMap.Id, action.AssetMap)
    };
}
