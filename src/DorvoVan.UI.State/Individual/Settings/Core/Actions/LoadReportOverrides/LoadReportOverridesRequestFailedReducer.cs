/*
 * After a failed overrides load, sets ReportOverridesLoadingValue to Loaded but leaves any
 * existing override data and year list untouched, so earlier values stay visible.
 */
using Fluxor;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;


namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.LoadReportOverrides;

public class LoadReportOverridesRequestFailedReducer : Reducer<SettingsState, LoadReportOverridesRequestFailed>
{
    public override SettingsState Reduce(SettingsState state, LoadReportOverridesRequestFailed action)
    {
        return state with
        {
            ReportOverridesLoadingValue = LoadingValue.Loaded
        };
    }
}
