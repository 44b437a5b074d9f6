/*
 * Handles a failed report-list load by ending the loading state and setting the failure flag.
 */
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReportOptions;

public class LoadReportOptionsFailedReducer : Reducer<ReportState, LoadReportOptionsFailedAction>
{
    public override ReportState Reduce(ReportState state, LoadReportOptionsFailedAction action)
    {
        // LoadingValue still becomes Loaded on failure, so LoadReportsFailed is what tells an
        // error apart from a successful load.
        return state with
        {
            LoadingValue = LoadingValue.Loaded,   
            LoadReportsFailed = true
        };
    }
}
