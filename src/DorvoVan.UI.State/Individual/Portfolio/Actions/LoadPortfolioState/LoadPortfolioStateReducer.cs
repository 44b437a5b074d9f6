/*
 * Applies a finished portfolio load by marking it Loaded and copying the NFT alert dismissal flag
 * into state.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadPortfolioState;

public class LoadPortfolioStateReducer : Reducer<PortfolioState, LoadPortfolioStateAction>
{
    /// <summary>
    /// NftAlertVisible becomes false when the user closed the alert and null otherwise, never true.
    /// </summary>
    public override PortfolioState Reduce(PortfolioState state, LoadPortfolioStateAction action) => state with
    {
        LoadingValue = LoadingValue.Loaded,
        NftAlertVisible = action.UserClosedNftAlert ? false : null,
        UserClosedNftAlert = action.UserClosedNftAlert
    };
}
