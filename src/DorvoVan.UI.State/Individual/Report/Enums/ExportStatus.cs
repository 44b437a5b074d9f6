/*
 * Export states. InProgress, the zero value, is the default.
 */
namespace DorvoVan.UI.State.Features.Individual.Report.Enums;

public enum ExportStatus
{
    InProgress,
    Completed,
    Failed
}
