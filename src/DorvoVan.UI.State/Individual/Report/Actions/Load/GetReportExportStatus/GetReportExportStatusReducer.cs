/*
 * Reducer storing a fetched export status in ReportState, keyed by report id and export type, so
 * each report holds one latest status per export type.
 */
using DorvoVan.UI.State.Features.Individual.Report.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.GetReportExportStatus;

public class GetReportExportStatusReducer : Reducer<ReportState, GetReportExportStatusAction>
{
    public override ReportState Reduce(ReportState state, GetReportExportStatusAction action)
    {
        // A null result leaves state unchanged.
        if (action.ExportStatusResult is null)
        {
            return state;
        }

        // A later status for the same report and type replaces the earlier one.
        var key = (action.ReportId, action.ExportStatusResult.ExportType);
        return state with
        {
            ExportStatusResults = state.ExportStatusResults.SetItem(key, action.ExportStatusResult)
        };
    }
}
