/*
 * Reducer copying the loaded capital gains and potential impact totals onto an existing ReportData
 * entry and storing the updated copy under the same id.
 */
using DorvoVan.UI.State.Features.Individual.Report.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadCapitalGainsWithWarningImpact;

public class LoadCapitalGainsWithWarningImpactReducer : Reducer<ReportState, LoadCapitalGainsWithWarningImpactAction>
{
    public override ReportState Reduce(ReportState state, LoadCapitalGainsWithWarningImpactAction action)
    {
        // Totals for a report not yet in ReportData are dropped rather than creating a partial
        // entry.
        if (!state.ReportData.ContainsKey(action.SelectedReportId))
        {
            return state;
        }

        // The record copy keeps every other field of the report unchanged.
        var selectedReport = state.ReportData[action.SelectedReportId] with
        {
            CapitalGainsTotal = action.CapitalGainsTotal,
            PotentialReportImpactTotal = action.PotentialReportImpactTotal,
        };

        return state with
        {
            ReportData = state.ReportData.SetItem(action.SelectedReportId, selectedReport)
        };
    }
}
