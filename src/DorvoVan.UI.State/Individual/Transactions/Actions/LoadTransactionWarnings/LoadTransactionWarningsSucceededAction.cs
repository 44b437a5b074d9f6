/*
 * Carries the result of a successful transaction-warnings load, keyed by long ids and string asset
 * ids; every collection defaults to an empty immutable instance, so an action built without some
 * properties never holds null sets.
 */
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionWarnings;

public record LoadTransactionWarningsSucceededAction
{
    public IImmutableDictionary<long, IImmutableSet<string>> MissingHistoricalPriceIds { get; init; } =
        ImmutableDictionary<long, IImmutableSet<string>>.Empty;

    public IImmutableSet<long> MinNegativeBalanceIds { get; init; } = ImmutableHashSet<long>.Empty;
    public DateTimeOffset LedgerVersion { get; init; }
    public IImmutableSet<long> DistinctIds { get; init; } = ImmutableHashSet<long>.Empty;
    public IImmutableSet<string> AssetIdsWithMissingBasis { get; init; } = ImmutableHashSet<string>.Empty;
}
