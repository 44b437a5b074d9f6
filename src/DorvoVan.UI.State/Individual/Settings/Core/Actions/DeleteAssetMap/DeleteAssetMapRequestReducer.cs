/*
 * Marks settings as loading when a delete-asset-map request is dispatched. This reducer leaves the
 * asset map dictionary as it is.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.DeleteAssetMap;

public class DeleteAssetMapRequestReducer : Reducer<SettingsState, DeleteAssetMapActionRequest>
{
    public override SettingsState Reduce(SettingsState state, DeleteAssetMapActionRequest action) => state with
    {
        LoadingValue = LoadingValue.Loading
    };
}
