/*
 * After a failed configuration load, sets ReportConfigurationLoadingValue to Loaded and keeps
 * Country and FrozenReportYear as they were, so loading ends even without new data.
 */
using Fluxor;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;


namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.LoadReportConfiguration;

public class LoadReportConfigurationFailedReducer : Reducer<SettingsState, LoadReportConfigurationFailedAction>
{
    public override SettingsState Reduce(SettingsState state, LoadReportConfigurationFailedAction action)
    {
        return state with
        {
            ReportConfigurationLoadingValue = LoadingValue.Loaded
        };
    }
}
