/*
 * Describes one transaction entry as an immutable record. Its direction comes from a set of tags,
 * and its counterpart details come from a metadata dictionary. Address and OtherPlatformId look up
 * well-known metadata keys, taking a destination value before a source value. Address falls back
 * to OtherAddress when neither key is present. The predicate methods combine tags with the sign of
 * Amount: a margin entry is an outflow when Amount.IsNegative() is true and an inflow otherwise.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using DorvoVan.Numerics;
using DorvoVan.TransactionModel;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using Tag = DorvoVan.UI.Common.Enums.Tag;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record TransactionRecord
{
    /// <summary>
    /// Metadata keys read by MetadataAddress and MetadataPlatformId.
    /// </summary>
    public static class WellKnownKeys
    {
        public const string SourceAddress = "source_address";
        public const string SourceNetworkPlatformId = "source_network_platform_id";
        public const string DestinationAddress = "destination_address";
        public const string DestinationNetworkPlatformId = "destination_network_platform_id";
    }
    
    public string Asset { get; init; } = string.Empty;

    public BigDecimal Amount { get; init; }
    
    // Needed only to display in grid. Amount value not affected by rounding up from grid
    public string AmountValueStr { get; init; } = string.Empty;

    /// <summary>
    /// Use Tags or HasTag instead.
    /// </summary>
#pragma warning disable 618
    [Obsolete("Use Tags or HasTag instead.")]
    public Tag Tag { get; init; }
#pragma warning restore 618
    
    /// <summary>
    /// Defaults to an empty set, so every HasTag call returns false until tags are supplied.
    /// </summary>
    public IReadOnlySet<Tag> Tags { get; init; } = new HashSet<Tag>();

    public DateTimeOffset Timestamp { get; init; }

    public string? BlockchainRecordId { get; init; }

    public string? PlatformRecordId { get; init; }

    public decimal? HistoricalPriceOverride { get; init; }

    public string InitialIndex { get; init; } = string.Empty;

    public long WalletId { get; init; }

    /// <summary>
    /// An init can still set this to null, which is why both metadata getters check for null first.
    /// </summary>
    public IDictionary<string, string> Metadata { get; init; } = new Dictionary<string, string>();
    
    public string? OtherAddress { get; init; }
    
    /// <summary>
    /// Example: with destination_address "A" and source_address "B" in Metadata the result is "A";
    /// with neither key present, OtherAddress is returned.
    /// </summary>
    public string? Address => MetadataAddress ?? OtherAddress;

    private string? MetadataAddress
    {
        get
        {
            if (Metadata is null) return null;
            if (Metadata.TryGetValue(WellKnownKeys.DestinationAddress, out var destAddress)) return destAddress;
            if (Metadata.TryGetValue(WellKnownKeys.SourceAddress, out var sourceAddress)) return sourceAddress;
            return null;
        }
    }

    public int? OtherPlatformId { 
        get
        {
            // A missing key or a non-numeric value makes TryParse fail, so the result is null
            // instead of an exception.
            if (!int.TryParse(MetadataPlatformId, out var platformId)) return null;
            return platformId;
        }
    }
    
    private string? MetadataPlatformId
    {
        get
        {
            if (Metadata is null) return null;
            if (Metadata.TryGetValue(WellKnownKeys.DestinationNetworkPlatformId, out var destNetworkPlatformId)) return destNetworkPlatformId;
            if (Metadata.TryGetValue(WellKnownKeys.SourceNetworkPlatformId, out var sourceNetworkPlatformId)) return sourceNetworkPlatformId;
            return null;
        }
    }

    public bool HasTag(Tag tag) => Tags.Contains(tag);

    public bool IsFee() => HasTag(Tag.NetworkFee) || HasTag(Tag.PlatformFee);

    public bool IsCredit() => HasTag(Tag.BasicCredit);

    /// <summary>
    /// With includeFees false only the BasicDebit tag counts; by default, network and platform fee
    /// tags also make the record a debit.
    /// </summary>
    public bool IsDebit(bool includeFees = true)
    {
        if (!includeFees) return HasTag(Tag.BasicDebit);
        return HasTag(Tag.BasicDebit) || IsFee();
    }

    public bool IsMarginLoss() => HasTag(Tag.Margin) && Amount.IsNegative();

    public bool IsMarginGain() => HasTag(Tag.Margin) && !Amount.IsNegative();

    public bool IsInflow() => IsCredit() || IsMarginGain();

    /// <summary>
    /// Inflow and outflow do not rule each other out: a record tagged both BasicCredit and
    /// NetworkFee returns true from both methods.
    /// </summary>
    public bool IsOutflow() => IsDebit() || IsMarginLoss();
}
