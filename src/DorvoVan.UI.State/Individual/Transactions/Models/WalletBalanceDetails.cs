/*
 * Holds balances keyed by string, defaulting to an empty dictionary rather than null.
 */
using DorvoVan.Numerics;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record WalletBalanceDetails
{
    public IImmutableDictionary<string, BigDecimal> Balances { get; init; } = ImmutableDictionary<string, BigDecimal>.Empty;
}
