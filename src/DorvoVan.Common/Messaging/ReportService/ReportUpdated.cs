using DorvoVan.Common.Enums;

namespace DorvoVan.Messaging.ReportService;

/// <summary>
/// Sent when a report was created, updated or deleted.
/// </summary>
public class ReportUpdated
{
    public Guid ReportId { get; set; }

    public DataChangeType ChangeType { get; set; }
}
