/*
 * After a failed edit, only the loading flag returns to Loaded, and the asset map dictionary keeps
 * its pre-request entries.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.EditAssetMap;

public class EditAssetMapRequestFailedReducer : Reducer<SettingsState, EditAssetMapActionRequestFailed>
{
    public override SettingsState Reduce(SettingsState state, EditAssetMapActionRequestFailed action)
        => state with { LoadingValue = LoadingValue.Loaded };
}
