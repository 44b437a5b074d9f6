/*
 * Marks settings as Loading when an edit request is dispatched, before the effect calls the
 * server; the success or failure reducer ends it.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.EditAssetMap;

public class EditAssetMapRequestReducer : Reducer<SettingsState, EditAssetMapActionRequest>
{
    public override SettingsState Reduce(SettingsState state, EditAssetMapActionRequest action)
        => state with { LoadingValue = LoadingValue.Loading };
}
