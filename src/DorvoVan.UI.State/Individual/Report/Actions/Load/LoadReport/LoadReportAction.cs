/*
 * An action carrying the adapted details of one report, to be merged into its state entry.
 */
using DorvoVan.UI.State.Features.Individual.Report.Models;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReport;

public record LoadReportAction
{
    public Guid SelectedReportId { get; init; }
    
    /// <summary>
    /// Only some fields of this model are copied by LoadReportReducer; the others, such as the
    /// overview values, are ignored.
    /// </summary>
    public ReportData ReportData { get; init; } = new();
}
