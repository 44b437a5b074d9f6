/*
 * Sets the portfolio state to Loading when a load request is dispatched. LoadPortfolioStateReducer
 * or LoadPortfolioStateFailedReducer later sets it to Loaded.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadPortfolioState;

/// <summary>
/// Request/Prep action
/// </summary>
public class LoadPortfolioStateRequestReducer : Reducer<PortfolioState, LoadPortfolioStateRequestAction>
{
    public override PortfolioState Reduce(PortfolioState state, LoadPortfolioStateRequestAction action) => state with
    {
        LoadingValue = LoadingValue.Loading 
    };
}
