/*
 * When a portfolio load fails, sets LoadingValue to Loaded so the Loading state ends, and keeps
 * every other portfolio field as it was.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadPortfolioState;

public class LoadPortfolioStateFailedReducer : Reducer<PortfolioState, LoadPortfolioStateRequestFailed>
{
    public override PortfolioState Reduce(PortfolioState state, LoadPortfolioStateRequestFailed action) => state with
    {
        LoadingValue = LoadingValue.Loaded
    };
}
