/*
 * Merges one report's export statuses into the store, keyed by report id and export type.
 */
using DorvoVan.UI.State.Features.Individual.Report.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReportWideExportStatus;

public class LoadReportWideExportStatusReducer : Reducer<ReportState, LoadReportWideExportStatusAction>
{
    public override ReportState Reduce(ReportState state, LoadReportWideExportStatusAction action)
    {
        // ToDictionary throws if one response repeats an export type. SetItems replaces entries
        // with matching keys and keeps all others.
        var reportExportDictionary = action.ExportStatusResults
            .ToDictionary(o => (action.ReportId, o.ExportType), o => o);
        return state with
        {
            ExportStatusResults = state.ExportStatusResults.SetItems(reportExportDictionary)
        };
    }
}
