/*
 * Merges fetched report details into an existing report entry and marks both that entry and the
 * whole report state as loaded.
 */
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReport;

public class LoadReportReducer : Reducer<ReportState, LoadReportAction>
{
    public override ReportState Reduce(ReportState state, LoadReportAction action)
    {
        // Details for ids with no entry are discarded, so entries must already exist before a load
        // can fill them.
        if (!state.ReportData.ContainsKey(action.SelectedReportId)) return state;
        
        // Only the listed fields are copied. OverviewValues and RequiresPurchase are left alone,
        // so the separately fetched summary is not wiped out, whichever of the two responses
        // arrives first.
        var reportData = state.ReportData[action.SelectedReportId] with
        {
            LoadingValue = LoadingValue.Loaded,
            Year = action.ReportData.Year,
            SelectedTimePeriod = action.ReportData.SelectedTimePeriod,
            TradeCount = action.ReportData.TradeCount,
            TotalTxCount = action.ReportData.TotalTxCount,
            IncomingCount = action.ReportData.IncomingCount,
            OutgoingCount = action.ReportData.OutgoingCount,
            CalculationMethod = action.ReportData.CalculationMethod,
            SkippedTxCount = action.ReportData.SkippedTxCount,
            UnknownTxCount = action.ReportData.UnknownTxCount
        };
        
        var dict = state.ReportData.SetItem(action.SelectedReportId, reportData);

        // The state-level LoadingValue is also set to Loaded, whereas the overview reducers only
        // touch the per-report values.
        return state with
        {
            LoadingValue = LoadingValue.Loaded,
            ReportData = dict
        };
    }
}
