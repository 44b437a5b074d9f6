/*
 * Removes the report whose id the action carries from ReportData and returns a copied state with
 * every other field unchanged.
 */
using Fluxor;
using DorvoVan.UI.State.Features.Individual.Report.Store;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.DeleteReport;

public class DeleteReportReducer : Reducer<ReportState, DeleteReportAction>
{
    public override ReportState Reduce(ReportState state, DeleteReportAction action)
    {
        return state with
        {
            ReportData = state.ReportData.Remove(action.SelectedReportId)
        };
    }
}
