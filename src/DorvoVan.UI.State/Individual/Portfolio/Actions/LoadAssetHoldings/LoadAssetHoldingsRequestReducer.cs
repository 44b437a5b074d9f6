using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetHoldings;

/// <summary>
/// Starts or continues a page load of asset holdings. The action decides whether the spinner shows
/// and whether the current entries are dropped first.
/// </summary>
public class LoadAssetHoldingsRequestReducer : Reducer<PortfolioState, LoadAssetHoldingsRequestAction>
{
    public override PortfolioState Reduce(PortfolioState state, LoadAssetHoldingsRequestAction action)
    {
        // StartIndex becomes the index after this page. For example, StartIndex 20 with ItemCount
        // 10 gives 30. A silent load keeps the previous LoadingValue, so no spinner appears, and
        // keeps the current entries and counts until its result replaces them.
        AssetHoldings assetHoldings = state.AssetHoldings with
        {
            LoadingValue = action.SilentLoad ? state.AssetHoldings.LoadingValue : LoadingValue.Loading,
            Entries = action.ClearItems && !action.SilentLoad ? ImmutableList<AssetHoldingsEntry>.Empty : state.AssetHoldings.Entries,
            ItemCount = action.ClearItems && !action.SilentLoad ? 0 : state.AssetHoldings.ItemCount,
            TotalItemCount = action.ClearItems && !action.SilentLoad ? 0 : state.AssetHoldings.TotalItemCount,
            StartIndex = action.StartIndex + action.ItemCount
        };

        // A request from index 0 is a fresh first page, so ShowingAllAssets is reset to false.
        // Later pages keep the current flag.
        return state with
        {
            AssetHoldings = assetHoldings,
            ShowingAllAssets = action.StartIndex != 0 && state.ShowingAllAssets
        };
    }
}
