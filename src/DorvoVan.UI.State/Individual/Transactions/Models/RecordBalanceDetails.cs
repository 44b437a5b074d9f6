/*
 * Stores an optional balance per transaction record under a tilde-joined key of its initial index,
 * tags, asset and amount, so records equal in all four share one entry.
 */
using System.Collections.Immutable;
using DorvoVan.Numerics;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record RecordBalanceDetails()
{
    private const string DELIMITER = "~";

    private IImmutableDictionary<string, BigDecimal?> BalancesByRecord { get; set; }
        = ImmutableDictionary<string, BigDecimal?>.Empty;

    private static string BalanceKeyForRecord(TransactionRecord record)
        => $"{record.InitialIndex}{DELIMITER}{string.Join(DELIMITER, record.Tags)}{DELIMITER}{record.Asset}{DELIMITER}{record.Amount}";

    public bool HasBalanceForRecord(TransactionRecord record)
        => BalancesByRecord.ContainsKey(BalanceKeyForRecord(record));

    /// <summary>
    /// Throws KeyNotFoundException when no balance was added; call HasBalanceForRecord first.
    /// </summary>
    public BigDecimal? BalanceForRecord(TransactionRecord record)
        => BalancesByRecord[BalanceKeyForRecord(record)];

    public void AddBalance(TransactionRecord record, BigDecimal? balance)
    {
        // SetItem overwrites a duplicate key instead of throwing.
        BalancesByRecord = BalancesByRecord.SetItem(BalanceKeyForRecord(record), balance);
    }
}
