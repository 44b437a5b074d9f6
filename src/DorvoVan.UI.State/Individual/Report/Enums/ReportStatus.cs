/*
 * Possible report states. NotStarted, the zero value, is the default.
 */
namespace DorvoVan.UI.State.Features.Individual.Report.Enums;

public enum ReportStatus
{
    NotStarted,
    Queued,
    Success,
    InProgress,
    Failed,
    Outdated,
    Deleted,
    Canceled
}
