/*
 * Stores the default override, the per-year overrides and the offered year list from a successful
 * load in SettingsState and marks the overrides as loaded; all other state fields keep their
 * values.
 */
using Fluxor;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;


namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.LoadReportOverrides;

public class LoadReportOverridesReducer : Reducer<SettingsState, LoadReportOverridesAction>
{
    public override SettingsState Reduce(SettingsState state, LoadReportOverridesAction action)
    {
        return state with
        {
            AvailableReportOverrideYears = action.AvailableReportOverrideYears,
            DefaultReportOverrides = action.DefaultReportOverridesModel,
            ReportOverridesByYear = action.ReportOverridesByYear,
            ReportOverridesLoadingValue = LoadingValue.Loaded
        };
    }
}
