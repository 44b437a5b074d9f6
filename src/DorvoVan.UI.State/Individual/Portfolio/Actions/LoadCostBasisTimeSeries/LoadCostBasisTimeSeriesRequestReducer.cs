/*
 * When a cost-basis request is dispatched, marks that series as loading and stores the requested
 * period as the selected one. This runs before the effect's response arrives.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadCostBasisTimeSeries;

public class LoadCostBasisTimeSeriesRequestReducer : Reducer<PortfolioState, LoadCostBasisTimeSeriesRequestAction>
{
    public override PortfolioState Reduce(PortfolioState state, LoadCostBasisTimeSeriesRequestAction action) =>
        state with
        {
            ChartValues = state.ChartValues with
            {
                CostBasisLoadingValue = LoadingValue.Loading,
                SelectedTimePeriod = action.TimePeriod
            }
        };
}
