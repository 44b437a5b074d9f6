/*
 * Ends the loading state after a failed holdings request by setting LoadingValue to Loaded while
 * keeping entries and counts as they are. Items that LoadAssetHoldingsRequestReducer cleared
 * therefore stay empty.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetHoldings;

public class LoadAssetHoldingsFailedReducer : Reducer<PortfolioState, LoadAssetHoldingsRequestFailed>
{
    public override PortfolioState Reduce(PortfolioState state, LoadAssetHoldingsRequestFailed action)
    {
        AssetHoldings assetHoldings = state.AssetHoldings with
        {
            LoadingValue = LoadingValue.Loaded
        };

        return state with
        {
            AssetHoldings = assetHoldings
        };
    }
}
