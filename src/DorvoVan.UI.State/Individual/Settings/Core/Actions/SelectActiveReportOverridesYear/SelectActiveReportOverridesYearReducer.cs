using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.SelectActiveReportOverridesYear;

public class SelectActiveReportOverridesYearReducer : Reducer<SettingsState, SelectActiveReportOverridesYearAction>
{
    /// <summary>
    /// Leaving a year whose model still equals the defaults drops its entry, so untouched years
    /// leave no saved override behind.
    /// </summary>
    public override SettingsState Reduce(SettingsState state, SelectActiveReportOverridesYearAction action)
    {
        var reportOverridesByYear = state.ReportOverridesByYear;

        // in case the currently selected year is dirty and doesn't have an override saved in the state, remove it
        if (state.ActiveReportOverridesYear.HasValue && state.ActiveReportOverridesModel == state.DefaultReportOverrides)
            reportOverridesByYear = reportOverridesByYear.Remove(state.ActiveReportOverridesYear.Value);

        // The check reads the updated map, so a year removed just above but reselected is seeded
        // again with the defaults. A year never seen before is seeded with a copy of the defaults
        // to give the editor a model.
        return action.Year.HasValue && !reportOverridesByYear.ContainsKey(action.Year.Value)
            ? state with
            {
                ActiveReportOverridesYear = action.Year,
                ReportOverridesByYear = reportOverridesByYear.SetItem(action.Year.Value, state.DefaultReportOverrides)
            }
            : state with { ActiveReportOverridesYear = action.Year, ReportOverridesByYear = reportOverridesByYear };
    }
}
