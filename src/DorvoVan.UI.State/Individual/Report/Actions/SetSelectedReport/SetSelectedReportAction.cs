/*
 * Selects a report in two steps, starting from a dispatched SetSelectedReportRequestAction. The
 * effect resolves which id to use and then either dispatches SetSelectedReportAction directly or
 * asks for the report to be loaded first. The reducer stores the chosen id and marks state as
 * loaded.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReport;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.SetSelectedReport;

public record SetSelectedReportAction
{
    public Guid SelectedReportId { get; init; }
}

public record SetSelectedReportRequestAction
{
    public Guid SelectedReportId { get; init; }
}

public class SetSelectedReportEffect : Effect<SetSelectedReportRequestAction>
{
    private readonly IState<ReportState> _reportState;

    public SetSelectedReportEffect(IState<ReportState> reportState)
    {
        _reportState = reportState;
    }

    public override Task HandleAsync(
        SetSelectedReportRequestAction action,
        IDispatcher dispatcher)
    {
        // Handle the case that there are no reportIds to set.
        if (!_reportState.Value.HasReportsAvailable)
        {
            return Task.CompletedTask;
        }

        // An id missing from ReportData falls back to the entry with the largest Year. For
        // example, with reports of Year 2 and Year 5, the Year 5 report is chosen.
        var selectedReportId = _reportState.Value.ReportData.ContainsKey(action.SelectedReportId)
            ? action.SelectedReportId
            : _reportState.Value.ReportData.MaxBy(x => x.Value.Year).Key;

        // A report in any loading state except Unloaded is selected at once. An unloaded report
        // goes through LoadReportRequestAction instead.
        if (_reportState.Value.ReportData[selectedReportId].LoadingValue != LoadingValue.Unloaded)
        {
            dispatcher.Dispatch(new SetSelectedReportAction
            {
                SelectedReportId = selectedReportId
            });
        }
        else
        {
            dispatcher.Dispatch(new LoadReportRequestAction
            {
                SelectedReportId = selectedReportId
            });
        }

        return Task.CompletedTask;
    }
}

public class SetSelectedReportReducer : Reducer<ReportState, SetSelectedReportAction>
{
    public override ReportState Reduce(ReportState state, SetSelectedReportAction action)
    {
        // Selecting a report always sets LoadingValue to Loaded on the whole state.
        return state with
        {
            SelectedReportId = action.SelectedReportId,
            LoadingValue = LoadingValue.Loaded
        };
    }
}
