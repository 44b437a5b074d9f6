/*
 * Stores a saved overrides model under its year in the per-year map, replacing any existing entry,
 * or as the default overrides when Year is null.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.UpdateReportOverrides;

public class UpdateReportOverridesReducer : Reducer<SettingsState, UpdateReportOverridesAction>
{
    public override SettingsState Reduce(SettingsState state, UpdateReportOverridesAction action) =>
        action.Year.HasValue
            ? state with
            {
                ReportOverridesByYear = state.ReportOverridesByYear.SetItem(action.Year.Value, action.ReportOverridesModel)
            }
            : state with { DefaultReportOverrides = action.ReportOverridesModel };
}
