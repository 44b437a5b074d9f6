namespace DorvoVan.UI.State.Features.Individual.Report.Abstractions;

/// <summary>
/// Marks a row model shown in a report summary details panel.
/// </summary>
public interface IReportSummaryDetails
{
}
