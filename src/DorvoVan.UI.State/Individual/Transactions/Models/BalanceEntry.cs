/*
 * An asset's ending balance as a big decimal, which may be null.
 */
using DorvoVan.Numerics;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record BalanceEntry
{
    public string AssetId { get; init; }
    public BigDecimal? EndingBalance { get; set; }
}
