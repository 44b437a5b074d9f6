/*
 * An action that delivers a report's overview values, and whether they need a purchase, to the
 * report state.
 */
using DorvoVan.UI.State.Features.Individual.Report.Models;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadOverviewValues;

public record LoadOverviewValuesAction
{
    public Guid SelectedReportId { get; init; }
    /// <summary>
    /// Defaults to an empty model, so reducers never receive a null here.
    /// </summary>
    public OverviewValues OverviewValues { get; init; } = new();
    public bool RequiresPurchase { get; init; }
}
