/*
 * Copies the loaded country and frozen report year into SettingsState and marks the report
 * configuration as loaded. The with-expression leaves every other settings field unchanged.
 */
using Fluxor;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;


namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.LoadReportConfiguration;

public class LoadReportConfigurationReducer : Reducer<SettingsState, LoadReportConfigurationAction>
{
    public override SettingsState Reduce(SettingsState state, LoadReportConfigurationAction action)
    {
        return state with
        {
            Country = action.Country,
            FrozenReportYear = action.FrozenReportYear,
            ReportConfigurationLoadingValue = LoadingValue.Loaded
        };
    }
}
