/*
 * When a portfolio refresh fails, marks the refresh as Loaded and sets SpinRefreshButtonIcon to
 * false, so the refresh icon stops spinning. Every other portfolio field keeps its value.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.RefreshPortfolioData;

public class RefreshPortfolioDataFailedReducer : Reducer<PortfolioState, RefreshPortfolioDataFailed>
{
    public override PortfolioState Reduce(PortfolioState state, RefreshPortfolioDataFailed action) =>
        state with
        {
            RefreshPortfolioLoadingValue = LoadingValue.Loaded,
            SpinRefreshButtonIcon = false
        };
}
