/*
 * Asks for portfolio data for a set of transaction ids; the effect below sets only the ids and the
 * zero-basis flag, so PageSize stays 100.
 */
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionsPortfolioData;

public record LoadTransactionsPortfolioDataRequestAction
{
    public IImmutableSet<long> TransactionIds { get; init; } = ImmutableHashSet<long>.Empty;
    public bool? AssumedZeroBasis { get; init; }
    public int PageSize { get; init; } = 100;
}
