/*
 * Puts the report state into loading and clears the previous failure flag when options are
 * requested.
 */
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReportOptions;

public class LoadReportOptionsRequestReducer : Reducer<ReportState, LoadReportOptionsRequestAction>
{
    public override ReportState Reduce(ReportState state, LoadReportOptionsRequestAction action)
    {
        // When reports are already available, the state is returned as is, so the loading value
        // and failure flag keep their current values.
        if (state.HasReportsAvailable)
        {
            return state;
        }

        return state with
        {
            LoadingValue = LoadingValue.Loading,
            LoadReportsFailed = false,
        };
    }
}
