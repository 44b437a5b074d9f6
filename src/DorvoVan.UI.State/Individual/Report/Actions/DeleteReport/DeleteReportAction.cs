/*
 * Handles deleting a report. A request action is turned into a DeleteReportAction, and the
 * selected report may then be switched to another one. The selection only moves when nothing is
 * selected, or when the deleted report is the one selected, and at least two reports exist.
 */
using DorvoVan.UI.State.Features.Individual.Report.Actions.SetSelectedReport;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.DeleteReport;

public record DeleteReportAction
{
    public Guid SelectedReportId { get; init; }
}

public record DeleteReportRequestAction
{
    public Guid SelectedReportId { get; init; }
}

public class DeleteReportEffect(IState<ReportState> reportState) : Effect<DeleteReportRequestAction>
{
    public override Task HandleAsync(DeleteReportRequestAction action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new DeleteReportAction
        {
            SelectedReportId = action.SelectedReportId
        });

        // The Count > 1 check ensures a report is left after filtering. If the deleted key is
        // present, at least one report remains. If it is absent, at least two remain, so First and
        // MaxBy below never see an empty list.
        if (
            (reportState.Value.SelectedReportId == null ||
             reportState.Value.SelectedReportId == action.SelectedReportId) &&
            reportState.Value.ReportData.Count > 1
        )
        {
            var reportDataListAfterDeletion = reportState.Value.ReportData
                .Where(x => x.Key != action.SelectedReportId)
                .ToList();
            
            // A report with Year 2023 is preferred, and the first one in enumeration order wins.
            // Otherwise the report with the highest Year is picked. For example, with years 2021
            // and 2022 left, the 2022 report is selected.
            var reportId = reportDataListAfterDeletion.Any(x => x.Value.Year == 2023)
                ? reportDataListAfterDeletion.First(x => x.Value.Year == 2023).Key
                : reportDataListAfterDeletion.MaxBy(x => x.Value.Year).Key;
            
            dispatcher.Dispatch(new SetSelectedReportRequestAction
            {
                SelectedReportId = reportId
            });
        }

        return Task.CompletedTask;
    }
}
