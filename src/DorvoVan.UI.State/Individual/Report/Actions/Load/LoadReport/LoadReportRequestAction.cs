/*
 * The request action that starts both the report-details and overview-summary fetches for one
 * report.
 */
namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReport;

public record LoadReportRequestAction
{
    public Guid SelectedReportId { get; init; }
}
