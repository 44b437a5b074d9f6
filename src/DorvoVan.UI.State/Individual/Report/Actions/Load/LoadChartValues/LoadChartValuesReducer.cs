/*
 * Stores loaded chart values in the matching report entry and marks them as loaded.
 */
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadChartValues;

public class LoadChartValuesReducer : Reducer<ReportState, LoadChartValuesAction>
{
    public override ReportState Reduce(ReportState state, LoadChartValuesAction action)
    {
        // Values for a report that is missing from ReportData are discarded.
        if (!state.ReportData.ContainsKey(action.SelectedReportId))
            return state;
        
        // The Loaded flag is set here, on a copy, so it changes only when the values are actually
        // stored.
        var chartValues = action.ChartValues with
        {
            LoadingValue = LoadingValue.Loaded
        };
        
        var reportData = state.ReportData[action.SelectedReportId] with
        {
            ChartValues = chartValues
        };

        return state with { ReportData = state.ReportData.SetItem(action.SelectedReportId, reportData) };
    }
}
