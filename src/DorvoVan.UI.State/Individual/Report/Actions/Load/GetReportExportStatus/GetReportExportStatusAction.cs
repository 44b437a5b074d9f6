/*
 * Action record carrying an adapted export status result and its report id. The result may be
 * null, and the reducer then ignores it.
 */
using DorvoVan.UI.State.Features.Individual.Report.Models;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.GetReportExportStatus;

public record GetReportExportStatusAction
{
    public ExportStatusResult ExportStatusResult { get; init; }
    public Guid ReportId { get; init; }
}
