/*
 * Extends TransactionBase with edit, ignore, freeze and note state, balances, asset and account
 * lists, and the stashed transactions merged into it. Its helpers compare core fields for change
 * detection, test for any visible transaction id, and flatten this record with its stashed bases.
 */
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record Transaction : TransactionBase
{
    public bool Edited { get; init; }
    public bool Ignored { get; init; }
    public DateTimeOffset UpdatedAt { get; init; }
    public IImmutableList<BalanceEntry>? AssetBalances { get; init; }
    public IImmutableList<BalanceEntry>? AssetPoolBalances { get; init; }
    public IImmutableList<string>? InflowAssetIds { get; init; }
    public IImmutableList<string>? OutflowAssetIds { get; init; }
    public IImmutableList<Guid>? PlatformAccountIds { get; init; }
    public IImmutableList<StashedTransaction>? StashedTransactions { get; init; }
    /// <summary>
    /// False when the list is null or empty.
    /// </summary>
    public bool MergedTransaction => StashedTransactions?.Any() == true;
    public bool IsManual { get; init; }
    public bool IsFrozen { get; init; }
    public int NoteCount { get; init; }

    /// <summary>
    /// Returns true if this record has different properties.
    /// </summary>
    public bool CorePropertyIsDifferent(Transaction? other)
    {
        // A null other always counts as different; otherwise only these fields are compared, so a
        // change only to balances, asset lists or stashed transactions gives false.
        return other is null ||
               Id != other.Id ||
               Classification.Value != other.Classification.Value ||
               Edited != other.Edited ||
               Ignored != other.Ignored ||
               NoteCount != other.NoteCount ||
               UpdatedAt != other.UpdatedAt;
    }

    /// <summary>
    /// A null stash list makes the inner expression null, which is not equal to true, so only a
    /// non-empty id here or on a stashed inner transaction gives true.
    /// </summary>
    public bool HasVisibleTransactionId =>
        !string.IsNullOrEmpty(TransactionId) ||
        (StashedTransactions?.Any(x =>
            !string.IsNullOrEmpty(x.Transaction?.TransactionId))) == true;

    public IEnumerable<TransactionBase> AllTransactionBases
    {
        get
        {
            List<TransactionBase?>? mergedBases =
                StashedTransactions?.Where(tx => tx is not null &&
                        tx.Transaction is not null)
                    .Select(tx => tx.Transaction)
                    .ToList();

            // This record always comes first, followed by stashed bases in list order, so the
            // result is never empty.
            var allBases = new List<TransactionBase?> { this };
            if (mergedBases is not null)
            {
                allBases.AddRange(mergedBases);
            }

            // Entries with a null Transaction were filtered out above, so the null-forgiving
            // operator only silences the nullable warning.
            return allBases!;
        }
    }
}
