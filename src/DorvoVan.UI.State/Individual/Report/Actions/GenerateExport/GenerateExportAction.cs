/*
 * Action record carrying a required export status result and the id of the report it belongs to.
 */
using DorvoVan.UI.State.Features.Individual.Report.Enums;
using DorvoVan.UI.State.Features.Individual.Report.Models;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.GenerateExport;

public record GenerateExportAction
{
    public required ExportStatusResult ExportStatusResult { get; init; }
    public Guid ReportId { get; init; }
}
