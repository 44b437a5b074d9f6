namespace DorvoVan.Messaging.ReportService;

/// <summary>
/// Sent when the reports have caught up with the latest transaction changes.
/// </summary>
public class ReportSyncCompleted
{
}
