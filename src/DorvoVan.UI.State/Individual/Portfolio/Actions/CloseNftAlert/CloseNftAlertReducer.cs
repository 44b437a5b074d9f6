/*
 * Hides the NFT alert and records that the user closed it. Because LoadAssetHoldingsReducer never
 * turns a false NftAlertVisible back to true, the alert stays hidden across later loads.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.CloseNftAlert;

public class CloseNftAlertReducer : Reducer<PortfolioState, CloseNftAlert>
{
    public override PortfolioState Reduce(PortfolioState state, CloseNftAlert action)
    {
        return state with
        {
            NftAlertVisible = false,
            UserClosedNftAlert = true
        };
    }
}
