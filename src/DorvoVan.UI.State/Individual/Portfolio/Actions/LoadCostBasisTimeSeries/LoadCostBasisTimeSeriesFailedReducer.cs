/*
 * On a failed cost-basis load, marks the cost-basis series as loaded so any loading indicator
 * ends. Existing chart data is left unchanged.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadCostBasisTimeSeries;

public class LoadCostBasisTimeSeriesFailedReducer : Reducer<PortfolioState, LoadCostBasisTimeSeriesRequestFailed>
{
    public override PortfolioState Reduce(PortfolioState state, LoadCostBasisTimeSeriesRequestFailed action) =>
        state with
        {
            ChartValues = state.ChartValues with
            {
                CostBasisLoadingValue = LoadingValue.Loaded
            }
        };
}
