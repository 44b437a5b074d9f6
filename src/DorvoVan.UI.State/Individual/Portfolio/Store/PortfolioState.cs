/*
 * Immutable record holding the client state of the individual portfolio view. It covers loading
 * flags, asset holdings and their breakdowns, per-asset expansion flags, 24-hour price changes
 * with their own loading flags, sparklines, NFT alert flags, projection status, tax activity and
 * chart settings. Every collection property has an initializer with an empty immutable instance,
 * as do AssetHoldings and ChartValues, so a new state starts with no null collections. It
 * implements ILoadable, and Unload returns a fresh empty state.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Infrastructure.Middleware;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Features.Individual.Portfolio.Enums;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Store;

public record PortfolioState : ILoadable<PortfolioState>
{
    public LoadingValue LoadingValue { get; init; }
    public LoadingValue RefreshPortfolioLoadingValue { get; init; }
    public bool SpinRefreshButtonIcon { get; init; }
    public AssetHoldings AssetHoldings { get; init; } = new();
    public ImmutableDictionary<string, AssetHoldingsBreakdownModel> AssetHoldingsBreakdowns { get; init; }
        = ImmutableDictionary<string, AssetHoldingsBreakdownModel>.Empty;
    public IImmutableDictionary<string, bool> ExpandedByAssetId { get; init; }
        = ImmutableDictionary<string, bool>.Empty;
    public ImmutableDictionary<string, double> AssetPrices24HoursChange { get; init; } =
        ImmutableDictionary<string, double>.Empty;
    public ImmutableDictionary<string, LoadingValue> AssetPrices24HoursChangeLoadingValue { get; init; } =
        ImmutableDictionary<string, LoadingValue>.Empty;

    // Sparklines, keyed by asset id.
    public ImmutableDictionary<string, AssetSparkline> SparklineByAssetId { get; init; }
        = ImmutableDictionary<string, AssetSparkline>.Empty;

    // Convenience accessor that returns an empty sparkline when the asset
    // has no loaded entry.
    public AssetSparkline GetSparklineForAsset(string assetId)
    {
        // On a miss TryGetValue leaves the out value null, which the next line turns into a
        // fallback.
        SparklineByAssetId.TryGetValue(assetId, out var sparkline);
        // The fallback sparkline is built on each call and never stored, so the state is not
        // changed by a lookup.
        return sparkline ?? new AssetSparkline(assetId);
    }

    public bool? NftAlertVisible { get; init; }

    [Persist]
    public bool UserClosedNftAlert { get; init; }

    public bool ShowingAllAssets { get; init; }

    public PortfolioProjectionStatus PortfolioProjectionStatus { get; init; }

    public LoadingValue TaxActivityLoadingValue { get; init; }
    public IImmutableList<TaxActivityValue> TaxActivityValues { get; init; } = ImmutableList<TaxActivityValue>.Empty;

    public ChartValues ChartValues { get; init; } = new();

    /// <summary>
    /// A property, not a cached field: each access builds a new default instance.
    /// </summary>
    public static PortfolioState Empty => new();

    /// <summary>
    /// Resets every property to its default, including UserClosedNftAlert.
    /// </summary>
    public PortfolioState Unload() => Empty;
}
