/*
 * When the settings request is dispatched, marks settings, report overrides and report
 * configuration as Loading. Of these three, only LoadingValue is set back to Loaded by the two
 * LoadSettings reducers.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.LoadSettings;

public class LoadSettingsRequestReducer : Reducer<SettingsState, LoadSettingsActionRequest>
{
    public override SettingsState Reduce(SettingsState state, LoadSettingsActionRequest action)
    {
        return state with { LoadingValue = LoadingValue.Loading, ReportOverridesLoadingValue = LoadingValue.Loading, ReportConfigurationLoadingValue = LoadingValue.Loading };
    }
}
