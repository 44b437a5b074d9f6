/*
 * Marks settings as loading as soon as a create-asset-map request is dispatched. The success or
 * failure reducer later sets it back to Loaded.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.CreateAssetMap;

public class CreateAssetMapRequestReducer : Reducer<SettingsState, CreateAssetMapActionRequest>
{
    public override SettingsState Reduce(SettingsState state, CreateAssetMapActionRequest action) => state with
    {
        LoadingValue = LoadingValue.Loading
    };
}
