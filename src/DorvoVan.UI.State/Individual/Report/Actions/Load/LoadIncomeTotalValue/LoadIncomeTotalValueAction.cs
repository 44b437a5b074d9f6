/*
 * An action carrying an optional income total for the report identified by SelectedReportId.
 */
using DorvoVan.Numerics;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadIncomeTotalValue;

public record LoadIncomeTotalValueAction
{
    public Guid SelectedReportId { get; init; }
    public BigDecimal? IncomeTotal { get; init; }
}
