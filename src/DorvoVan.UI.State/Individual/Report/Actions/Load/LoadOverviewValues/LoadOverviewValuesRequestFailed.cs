/*
 * An action signalling that fetching a report's overview values failed.
 */
namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadOverviewValues;

public record LoadOverviewValuesRequestFailed
{
    public Guid SelectedReportId { get; init; }
}
