/*
 * Stores a loaded income total in the matching report entry, copying that entry with only
 * IncomeTotal replaced.
 */
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadIncomeTotalValue;

public class LoadIncomeTotalValueReducer : Reducer<ReportState, LoadIncomeTotalValueAction>
{
    public override ReportState Reduce(ReportState state, LoadIncomeTotalValueAction action)
    {
        // If the report id is not in ReportData, the state comes back unchanged and the total is
        // dropped.
        if (!state.ReportData.ContainsKey(action.SelectedReportId))
            return state;
        
        var reportData = state.ReportData[action.SelectedReportId] with
        {
            IncomeTotal = action.IncomeTotal,
        };

        return state with { ReportData = state.ReportData.SetItem(action.SelectedReportId, reportData) };
    }
}
