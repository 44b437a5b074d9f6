/*
 * Ends a failed breakdown load by storing a model marked Loaded under the asset id, which replaces
 * the Loading entry.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetHoldingsBreakdown;

public class LoadAssetHoldingsBreakdownFailedReducer
	: Reducer<PortfolioState, LoadAssetHoldingsBreakdownRequestFailedAction>
{
	public override PortfolioState Reduce(PortfolioState state, LoadAssetHoldingsBreakdownRequestFailedAction action)
	{
		// Only AssetId and LoadingValue are set; everything else keeps its defaults, so no
		// breakdown data is present.
		var failedValue = new AssetHoldingsBreakdownModel
		{
			AssetId = action.AssetId, LoadingValue = LoadingValue.Loaded
		};

		var assetBreakdowns = state.AssetHoldingsBreakdowns.SetItem(action.AssetId, failedValue);
		return state with {AssetHoldingsBreakdowns = assetBreakdowns,};
	}
}
