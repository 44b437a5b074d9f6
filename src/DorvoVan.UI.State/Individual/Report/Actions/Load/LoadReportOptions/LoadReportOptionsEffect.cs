/*
 * Chooses which report to select once options have loaded, then dispatches
 * SetSelectedReportRequestAction with its id. Priority rises from the newest year, to the action's
 * preferred year, to year 2023 when the stored reports have none for that year.
 */
using DorvoVan.UI.State.Features.Individual.Report.Actions.SetSelectedReport;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReportOptions;

public class LoadReportOptionsEffect : Effect<LoadReportOptionsAction>
{
    private readonly IState<ReportState> _reportState;
    
    public LoadReportOptionsEffect(IState<ReportState> reportState)
    {
        _reportState = reportState;
    }

    public override Task HandleAsync(LoadReportOptionsAction action, IDispatcher dispatcher)
    {
        // Needs a non-empty ReportData; the request effect dispatches this action only when the
        // service returned reports.
        var key = action.ReportData.MaxBy(x => x.Value.Year).Key;

        if (action.ReportData.Any(x => x.Value.Year == action.PreferredYear))
        {
            key = action.ReportData.First(x => x.Value.Year == action.PreferredYear).Key;
        }
        
        // Example: years 2022 and 2023, preferred year 2022, and no 2023 report in the stored
        // state, so the 2023 report is selected.
        if (_reportState.Value.ReportData.All(x => x.Value.Year != 2023))
        {
            if(action.ReportData.Any(x => x.Value.Year == 2023))
            {
                key = action.ReportData.First(x => x.Value.Year == 2023).Key;
            }
        }
        
        dispatcher.Dispatch(new SetSelectedReportRequestAction()
        {
            SelectedReportId = key
        });

        return Task.CompletedTask;
    }
}
