/*
 * Stores the freshly loaded reports and clears the selected report id, which
 * LoadReportOptionsEffect then sets by dispatching SetSelectedReportRequestAction.
 */
using DorvoVan.UI.State.Features.Individual.Report.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReportOptions;

public class LoadReportOptionsReducer : Reducer<ReportState, LoadReportOptionsAction>
{
    public override ReportState Reduce(ReportState state, LoadReportOptionsAction action)
    {
        return state with
        {
            ReportData = action.ReportData,
            SelectedReportId = null
        };
    }
}
