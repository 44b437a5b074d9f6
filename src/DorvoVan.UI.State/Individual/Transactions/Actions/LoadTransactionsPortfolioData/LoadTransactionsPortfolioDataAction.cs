/*
 * Carries portfolio data keyed by transaction id, plus the ids that have none; both default to
 * empty, so an unset property is never null.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionsPortfolioData;

public record LoadTransactionsPortfolioDataAction
{
    public IImmutableDictionary<long, TransactionPortfolioData> TransactionPortfolioData { get; init; } = ImmutableDictionary<long, TransactionPortfolioData>.Empty;
    public IImmutableSet<long> TransactionIdsWithNoPortfolioData { get; init; } = ImmutableHashSet<long>.Empty;
}
