/*
 * Immutable price quote: a numeric price with its string form, a timestamp, and optional asset,
 * quote asset and source identifiers.
 */
using DorvoVan.Numerics;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record PriceItem
{
    public BigDecimal Price { get; init; }
    /// <summary>
    /// Defaults to an empty string rather than null when not initialized.
    /// </summary>
    public string PriceValueStr { get; init; } = string.Empty;
    public DateTimeOffset Timestamp { get; init; }
    public string? AssetId { get; init; }
    public string? QuoteAssetId { get; init; }
    public int? PriceSource { get; init; }
}
