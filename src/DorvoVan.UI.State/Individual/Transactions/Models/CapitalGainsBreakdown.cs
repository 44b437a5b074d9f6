/*
 * Groups keyed capital gains figures (proceeds, basis, received basis, wash disallowance, market
 * value and applied fees) under one loading status. Each dictionary starts empty rather than null,
 * so lookups work before anything loads.
 */
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record CapitalGainsBreakdown
{
    public IImmutableDictionary<string, AssetValue> ProceedValues { get; init; } = ImmutableDictionary<string, AssetValue>.Empty;
    public IImmutableDictionary<string, AssetValue> BasisValues { get; init; } = ImmutableDictionary<string, AssetValue>.Empty;
    public IImmutableDictionary<string, AssetValue> ReceivedBasisValues { get; init; } = ImmutableDictionary<string, AssetValue>.Empty;
    public IImmutableDictionary<string, AssetValue> WashDisallowanceValues { get; init; } = ImmutableDictionary<string, AssetValue>.Empty;
    public IImmutableDictionary<string, AssetValue> MarketValues { get; init; } = ImmutableDictionary<string, AssetValue>.Empty;
    /// <summary>
    /// Unlike the other dictionaries, each key maps to a list, so one key can carry several fees.
    /// </summary>
    public IImmutableDictionary<string, ImmutableList<AppliedFee>> AppliedFeeValues { get; init; } = ImmutableDictionary<string, ImmutableList<AppliedFee>>.Empty;
    public LoadingValue LoadingValue { get; init; }
}
