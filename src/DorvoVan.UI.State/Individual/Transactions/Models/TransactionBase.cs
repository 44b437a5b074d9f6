/*
 * Describes a transaction as a list of tagged records plus identifiers, classification, historical
 * prices and string metadata. Derived properties filter the records by tag into debits, credits,
 * fees and margin gains, and pick the earliest timestamp and a display id. Each one is recomputed
 * on every read rather than stored.
 */
using DorvoVan.Blockchain.Protocols;
using DorvoVan.TransactionModel;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Classify.Services;
using System;
using System.Collections.Immutable;
using System.Linq;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record TransactionBase
{
    public static class WellKnownKeys
    {
        public const string IsForcedTaxable = "is_forced_taxable";
    }

    public long Id { get; init; }
    public string? PlatformTransactionId { get; init; }
    public string? BlockchainTransactionId { get; init; }
    public string? ReferenceId { get; init; }
    public Protocol? Protocol { get; init; }
    /// <summary>
    /// Placeholder classification with value -1 and an empty name, used until an initializer sets
    /// one.
    /// </summary>
    public Classification Classification { get; init; } = new(value: -1, name: "");
    public string Description { get; init; }
    public IImmutableList<TransactionRecord> Records { get; init; } = ImmutableList<TransactionRecord>.Empty;
    public IImmutableSet<PriceItem> HistoricalPrices { get; init; }
    public ImmutableDictionary<string, string> Metadata { get; init; } = ImmutableDictionary<string, string>.Empty;

    /// <summary>
    /// A record carrying several tags lands in every list whose tag it matches.
    /// </summary>
    public ImmutableList<TransactionRecord> Debits => Records
        .Where(r => r.HasTag(Tag.TOKEN_TRANSFER_TO))
        .ToImmutableList();

    public ImmutableList<TransactionRecord> Credits => Records
        .Where(r => r.HasTag(Tag.TOKEN_TRANSFER_FROM))
        .ToImmutableList();

    public ImmutableList<TransactionRecord> Fees => Records
        .Where(r => r.HasTag(Tag.TOKEN_FEE) || r.HasTag(Tag.BLOCKCHAIN_FEE))
        .ToImmutableList();

    public ImmutableList<TransactionRecord> MarginGains => Records
        .Where(r => r.HasTag(Tag.MARGIN_GAIN))
        .ToImmutableList();

    public bool IsUnknown() => ClassificationProvider.UnknownClassificationTypes.Contains(Classification);

    /// <summary>
    /// Earliest record timestamp, or null when there are no records.
    /// </summary>
    public DateTimeOffset? Timestamp => Records.Any()
        ? Records.OrderBy(r => r.Timestamp).First().Timestamp
        : null;

    public string? TransactionId => BlockchainTransactionId ?? PlatformTransactionId;
    /// <summary>
    /// Ids longer than 14 characters keep the first 6 and last 4, so a 20-character id becomes 6 +
    /// 3 + 4 = 13 characters. Shorter or null ids pass through unchanged.
    /// </summary>
    public string? ShortenedTransactionId => TransactionId?.Length > 14
        ? TransactionId[0..6] + "..." + TransactionId[^4..]
        : TransactionId;

    /// <summary>
    /// Other properties keep their defaults, so the result has a null Timestamp and empty derived
    /// lists.
    /// </summary>
    public static Transaction GenericTransaction(Classification classification) => new()
    {
        Classification = classification,
        Records = ImmutableArray<TransactionRecord>.Empty
    };
}
