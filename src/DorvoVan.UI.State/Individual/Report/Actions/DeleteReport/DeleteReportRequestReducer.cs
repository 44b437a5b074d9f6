/*
 * Clears the selected report id when the report being deleted is the selected one. For example,
 * with "A" selected, a request for "A" yields null, while a request for "B" keeps "A".
 */
using Fluxor;
using DorvoVan.UI.State.Features.Individual.Report.Store;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.DeleteReport;

public class DeleteReportRequestReducer : Reducer<ReportState, DeleteReportRequestAction>
{
    public override ReportState Reduce(ReportState state, DeleteReportRequestAction action)
    {
        var deleteReportId = action.SelectedReportId == state.SelectedReportId
            ? null
            : state.SelectedReportId;

        return state with { SelectedReportId = deleteReportId };
    }
}
