/*
 * Marks a report as loading when its load is requested, and records it as the selected report.
 */
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReport;

public class LoadReportRequestReducer : Reducer<ReportState, LoadReportRequestAction>
{
    public override ReportState Reduce(ReportState state, LoadReportRequestAction action)
    {
        // For an unknown id nothing changes, not even SelectedReportId.
        if (!state.ReportData.ContainsKey(action.SelectedReportId)) return state;

        var reportData = state.ReportData[action.SelectedReportId] with
        {
            LoadingValue = LoadingValue.Loading
        };
        
        var dict = state.ReportData.SetItem(action.SelectedReportId, reportData);

        // CachedReportYear takes the Year already stored in the entry, which is the year from an
        // earlier load, or the entry's default if it has never loaded.
        return state with
        {
            SelectedReportId = action.SelectedReportId,
            ReportData = dict,
            CachedReportYear = dict[action.SelectedReportId].Year
        };
    }
}
