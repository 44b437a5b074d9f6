/*
 * Carries a string-keyed map of BigDecimal prices that starts empty rather than null.
 */
using System.Collections.Immutable;
using DorvoVan.Numerics;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record HistoricalValueDetails
{
    public IImmutableDictionary<string, BigDecimal> Prices { get; init; }

    public HistoricalValueDetails()
    {
        Prices = ImmutableDictionary<string, BigDecimal>.Empty;
    }
}
