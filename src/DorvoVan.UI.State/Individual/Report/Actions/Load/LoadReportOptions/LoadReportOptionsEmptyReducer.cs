/*
 * Handles an empty report list by finishing the loading state and clearing any earlier
 * load-failure flag.
 */
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReportOptions;

public class LoadReportOptionsEmptyReducer : Reducer<ReportState, LoadReportOptionsEmptyAction>
{
    public override ReportState Reduce(ReportState state, LoadReportOptionsEmptyAction action)
    {
        // Clearing LoadReportsFailed lets an empty result replace an earlier failure instead of
        // showing both.
        return state with
        {
            LoadingValue = LoadingValue.Loaded,
            LoadReportsFailed = false
        };
    }
}
