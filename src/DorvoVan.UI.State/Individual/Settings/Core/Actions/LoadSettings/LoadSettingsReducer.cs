/*
 * Applies the loaded settings by replacing the whole asset map dictionary with the action's one
 * and setting LoadingValue to Loaded. The other loading flags stay untouched.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.LoadSettings;

public class LoadSettingsReducer : Reducer<SettingsState, LoadSettingsAction>
{
    public override SettingsState Reduce(SettingsState state, LoadSettingsAction action)
    {
        return state with { AssetMapDictionary = action.AssetMapDictionary, LoadingValue = LoadingValue.Loaded };
    }
}
