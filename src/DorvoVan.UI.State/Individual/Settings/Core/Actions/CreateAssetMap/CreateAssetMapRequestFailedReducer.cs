/*
 * Ends the loading state after a failed create-asset-map request. The asset map dictionary is left
 * unchanged, so existing entries stay in place.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.CreateAssetMap;

public class CreateAssetMapRequestFailedReducer : Reducer<SettingsState, CreateAssetMapActionRequestFailed>
{
    public override SettingsState Reduce(SettingsState state, CreateAssetMapActionRequestFailed action) => state with
    {
        LoadingValue = LoadingValue.Loaded
    };
}
