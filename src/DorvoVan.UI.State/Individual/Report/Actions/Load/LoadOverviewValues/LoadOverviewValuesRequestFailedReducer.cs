/*
 * Handles a failed overview fetch by marking the report's existing overview values as loaded, so
 * the view stops waiting on them.
 */
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadOverviewValues;

public class LoadOverviewValuesRequestFailedReducer : Reducer<ReportState, LoadOverviewValuesRequestFailed>
{
    public override ReportState Reduce(ReportState state, LoadOverviewValuesRequestFailed action)
    {
        // Failures for ids without an entry leave the state untouched.
        if (!state.ReportData.ContainsKey(action.SelectedReportId)) return state;
        
        // The previous overview values and RequiresPurchase are kept as they were; only the
        // loading flag changes. A failure therefore looks like a finished load of whatever data
        // was already there.
        var overviewValues = state.ReportData[action.SelectedReportId].OverviewValues with
        {
            LoadingValue = LoadingValue.Loaded
        };

        // Report Data, in which Overview Values are changed,
        var reportData = state.ReportData[action.SelectedReportId] with
        {
            OverviewValues = overviewValues
        };

        return state with
        {
            ReportData = state.ReportData.SetItem(action.SelectedReportId, reportData)
        };
    }
}
