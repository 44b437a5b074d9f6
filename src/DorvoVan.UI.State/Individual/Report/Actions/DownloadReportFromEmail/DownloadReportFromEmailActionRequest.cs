/*
 * Request action carrying the report id, export format and consolidation choice that the email
 * download effect sends to the report service.
 */
using DorvoVan.UI.API.Clients.ReportService;
using System.Diagnostics;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.DownloadReportFromEmail;

[DebuggerDisplay("Request to download report for reportId: {ReportId}")]
public record DownloadReportFromEmailActionRequest
{
    public Guid ReportId { get; init; }

    public ExportType ExportType { get; init; }

    public ConsolidateOption Consolidate { get; init; }
}
