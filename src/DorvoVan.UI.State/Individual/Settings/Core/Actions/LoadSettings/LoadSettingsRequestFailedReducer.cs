/*
 * After a failed settings load, sets LoadingValue to Loaded so the loading state ends, while the
 * previous asset map dictionary stays as it was.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.LoadSettings;

public class LoadSettingsRequestFailedReducer : Reducer<SettingsState, LoadSettingsActionRequestFailed>
{
    public override SettingsState Reduce(SettingsState state, LoadSettingsActionRequestFailed action)
    {
        return state with { LoadingValue = LoadingValue.Loaded };
    }
}
