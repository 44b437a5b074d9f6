/*
 * Immutable per-asset row context for the holdings view. It holds the asset, its daily change and
 * that value's loading state, flags for whether all accounts are selected and whether some basis
 * is missing, and the asset's sparkline.
 */
using System.Diagnostics.CodeAnalysis;
using Fluxor;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Models;

public record AssetHoldingsEntryContext
{
    /// <summary>
    /// This hand-written copy constructor is what `with` expressions run. Any property added later
    /// must also be copied here, or copies will silently reset it to its default.
    /// SetsRequiredMembers is needed because the constructor assigns the required Sparkline itself.
    /// </summary>
    [SetsRequiredMembers]
    protected AssetHoldingsEntryContext(AssetHoldingsEntryContext original)
    {
        Asset = original.Asset;
        DailyChangeLoadingValue = original.DailyChangeLoadingValue;
        DailyChange = original.DailyChange;
        AllAccountsSelected = original.AllAccountsSelected;
        HasMissingBasis = original.HasMissingBasis;
        Sparkline = original.Sparkline;
    }

    public AssetHoldingsEntryContext()
    {
    }

    public Asset Asset { get; init; }

    public LoadingValue DailyChangeLoadingValue { get; init; }

    public double? DailyChange { get; init; }

    public bool AllAccountsSelected { get; init; }

    public bool HasMissingBasis { get; init; }

    /// <summary>
    /// Required, so every object initializer must supply a sparkline.
    /// </summary>
    public required AssetSparkline Sparkline { get; init; }
}
