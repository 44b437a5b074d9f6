/*
 * When a breakdown request is dispatched, marks that asset as loading by storing a model with only
 * its id and LoadingValue.Loading.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetHoldingsBreakdown;

public class LoadAssetHoldingsBreakdownRequestReducer : Reducer<PortfolioState, LoadAssetHoldingsBreakdownRequestAction>
{
	public override PortfolioState Reduce(PortfolioState state, LoadAssetHoldingsBreakdownRequestAction action)
	{
		var loadingBreakdown = new AssetHoldingsBreakdownModel
		{
			AssetId = action.AssetId, LoadingValue = LoadingValue.Loading
		};

		// SetItem overwrites any earlier breakdown for the asset, so a reload shows loading again
		// instead of the old data.
		var assetBreakdowns = state.AssetHoldingsBreakdowns.SetItem(action.AssetId, loadingBreakdown);
		return state with {AssetHoldingsBreakdowns = assetBreakdowns,};
	}
}
