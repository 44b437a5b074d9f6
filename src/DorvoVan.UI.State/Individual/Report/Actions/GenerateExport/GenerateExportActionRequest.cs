/*
 * Request to generate an export of one report in the format and consolidation described by
 * ReportDownloadOption. A caller may await Result, which the effect completes with the export
 * status and whether the error handler dealt with a failure.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Report.Enums;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using System.Diagnostics;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.GenerateExport;

[DebuggerDisplay("Report Export Options: {ReportDownloadOption} for Report Id: {ReportId}")]
public record GenerateExportActionRequest : IActionResult<(ExportStatus, bool)>
{
    public Guid ReportId { get; init; }

    public required ReportDownloadOption ReportDownloadOption { get; init; }

    /// <summary>
    /// The effect casts this directly to ExportTypeOption; null sends no option.
    /// </summary>
    public int? ExportOptionValue { get; init; }

    public TaskCompletionSource<(ExportStatus, bool)>? Result { get; init; }
}
