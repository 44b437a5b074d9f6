/*
 * Action record carrying a report id and its capital gains and potential impact totals as nullable
 * BigDecimal values.
 */
using DorvoVan.Numerics;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadCapitalGainsWithWarningImpact;

public record LoadCapitalGainsWithWarningImpactAction
{
    public Guid SelectedReportId { get; init; }
    public BigDecimal? CapitalGainsTotal { get; init; }
    public BigDecimal? PotentialReportImpactTotal { get; init; }
}
