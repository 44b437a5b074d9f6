/*
 * Stores the overview values fetched for a report into that report's entry and marks them as
 * loaded.
 */
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadOverviewValues;

public class LoadOverviewValuesReducer : Reducer<ReportState, LoadOverviewValuesAction>
{
    public override ReportState Reduce(ReportState state, LoadOverviewValuesAction action)
    {
        // Results for a report id that has no entry in the dictionary are dropped rather than
        // creating a new entry.
        if (!state.ReportData.ContainsKey(action.SelectedReportId)) return state;

        // The loading flag is set here, not by the effect, so any overview delivered through this
        // action always shows as loaded.
        var overviewValues = action.OverviewValues with
        {
            LoadingValue = LoadingValue.Loaded
        };

        // Report Data, in which Overview Values are changed,
        var reportData = state.ReportData[action.SelectedReportId] with
        {
            OverviewValues = overviewValues,
            RequiresPurchase = action.RequiresPurchase
        };

        return state with
        {
            ReportData = state.ReportData.SetItem(action.SelectedReportId, reportData)
        };
    }
}
