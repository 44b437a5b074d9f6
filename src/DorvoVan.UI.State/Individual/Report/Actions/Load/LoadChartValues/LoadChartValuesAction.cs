/*
 * Message that carries the chart values loaded for one report, keyed by SelectedReportId.
 */
using DorvoVan.UI.State.Features.Individual.Report.Models;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadChartValues;

public record LoadChartValuesAction
{
    public Guid SelectedReportId { get; init; }
    
    public ChartValues ChartValues { get; init; } = new();
}
