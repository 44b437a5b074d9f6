/*
 * Stores a category-report load in the matching report entry of ReportState. It replaces that
 * entry's CategoryReports and leaves everything else untouched.
 */
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadCategoryReports;

public class LoadCategoryReportsReducer : Reducer<ReportState, LoadCategoryReportsAction>
{
    public override ReportState Reduce(ReportState state, LoadCategoryReportsAction action)
    {
        // A result for a report that is not in ReportData is dropped instead of creating an entry.
        if (!state.ReportData.ContainsKey(action.SelectedReportId))
            return state;
        
        var reportData = state.ReportData[action.SelectedReportId] with
        {
            CategoryReports = action.CategoryReports
        };

        return state with { ReportData = state.ReportData.SetItem(action.SelectedReportId, reportData) };
    }
}
