/*
 * Request action asking for the status of one export file of a report. A caller can await Result,
 * which the effect completes with the status and whether an error code was handled.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Report.Enums;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.GetReportExportStatus;

public record GetReportExportStatusActionRequest : IActionResult<(ExportStatus ExportStatus, bool WasErrorCodeHandled)>
{
    public Guid ReportId { get; init; }
    public Guid ExportFileId { get; init; }
    public TaskCompletionSource<(ExportStatus ExportStatus, bool WasErrorCodeHandled)> Result { get; init; }
}
