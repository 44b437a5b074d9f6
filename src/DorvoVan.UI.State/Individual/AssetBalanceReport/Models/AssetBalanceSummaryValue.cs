/*
 * Holds one overview figure, which may be null, together with the balance type it represents.
 */
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Enums;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Models;

public record AssetBalanceSummaryValue
{
    public double?                 Value { get; init; }
    public AssetBalanceOverviewType Type  { get; init; }
}
