namespace DorvoVan.Messaging.ReportService.Export;

/// <summary>
/// Sent when the status of a report export file has changed.
/// </summary>
public class ExportChanged
{
    public Guid ReportId { get; set; }

    public Guid ExportFileId { get; set; }
}
