/*
 * Names the transaction ids whose portfolio-data request failed, with an empty set by default.
 */
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionsPortfolioData;

public record LoadTransactionsPortfolioDataRequestFailedAction
{
    public IImmutableSet<long> TransactionIds { get; init; } = ImmutableHashSet<long>.Empty;
}
