/*
 * Holds the chosen transaction filters (tax years, asset ids and classifications), and each one
 * defaults to an empty immutable set when it is not initialised.
 */
using System.Collections.Immutable;
using DorvoVan.TransactionModel;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionsFilterData;

public record LoadTransactionsFilterDataAction
{
    public IImmutableSet<int> TaxYears { get; init; } = ImmutableHashSet<int>.Empty;
    public IImmutableSet<string> AssetIds { get; init; } = ImmutableHashSet<string>.Empty;
    public IImmutableSet<Classification> Classifications { get; init; } = ImmutableHashSet<Classification>.Empty;
}
