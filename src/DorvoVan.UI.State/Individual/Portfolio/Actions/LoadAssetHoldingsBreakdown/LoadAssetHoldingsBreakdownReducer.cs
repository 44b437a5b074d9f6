/*
 * Stores a loaded breakdown under its asset id, overwriting the Loading placeholder or any earlier
 * value, in a copy of the state.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetHoldingsBreakdown;

public class LoadAssetHoldingsBreakdownReducer : Reducer<PortfolioState, LoadAssetHoldingsBreakdownAction>
{
	public override PortfolioState Reduce(PortfolioState state, LoadAssetHoldingsBreakdownAction action)
	{
		// The null-forgiving operator only silences the compiler; the value is stored as given.
		var assetBreakdowns = state.AssetHoldingsBreakdowns.SetItem(action.AssetId, action.AssetHoldingsBreakdown!);
		return state with {AssetHoldingsBreakdowns = assetBreakdowns};
	}
}
