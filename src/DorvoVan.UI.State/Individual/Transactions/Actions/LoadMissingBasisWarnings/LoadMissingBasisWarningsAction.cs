/*
 * Carries one asset's warning data as an immutable record. Each collection defaults to an empty
 * set and each single warning to a new instance. As a result, only AssetId has to be supplied when
 * the record is created.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingBasisWarnings;

public record LoadMissingBasisWarningsAction
{
    public InflowMissingBasisWarning InflowMissingBasisWarning { get; init; } = new();

    public ReviewDepositsWarning ReviewDepositsWarning { get; init; } = new();

    /// <summary>
    /// Hash sets keep each distinct warning once, as decided by the warning type's equality.
    /// </summary>
    public ImmutableHashSet<DuplicateBlockchainAddressWarning> DuplicateBlockchainAddressWarnings { get; init; }
            = ImmutableHashSet<DuplicateBlockchainAddressWarning>.Empty;

    public ImmutableHashSet<DuplicateDataWarning> DuplicateDataWarnings { get; init; }
            = ImmutableHashSet<DuplicateDataWarning>.Empty;

    public ImmutableHashSet<EmptyPlatformAccountWarning> EmptyPlatformAccountWarnings { get; init; }
            = ImmutableHashSet<EmptyPlatformAccountWarning>.Empty;

    public ImmutableHashSet<UnmappedTransactionsWarning> UnmappedTransactionsWarnings { get; init; }
            = ImmutableHashSet<UnmappedTransactionsWarning>.Empty;

    public ImmutableHashSet<ImportLimitationWarning> ImportLimitationWarnings { get; init; }
            = ImmutableHashSet<ImportLimitationWarning>.Empty;

    /// <summary>
    /// Marked required, so creating the record without an asset id is a compile error.
    /// </summary>
    public required string AssetId { get; init; }
}
