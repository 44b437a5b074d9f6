/*
 * Merges a loaded dataset into the portfolio chart data, replacing any dataset with the same Id.
 * It also marks the cost-basis load as finished.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadCostBasisTimeSeries;

public class LoadCostBasisTimeSeriesReducer : Reducer<PortfolioState, LoadCostBasisTimeSeriesAction>
{
    public override PortfolioState Reduce(PortfolioState state, LoadCostBasisTimeSeriesAction action)
    {
        // Null chart data is replaced by a fresh default instance, so the first load has something
        // to copy with "with".
        var costBasisData = state.ChartValues.Data ?? new();

        // Removing the matching Id before appending keeps one series per Id. The new one moves to
        // the end, so [A, Cost Basis] becomes [A, new Cost Basis].
        var datasets = costBasisData.Datasets
            .Where(x => x.Id != action.DataSetItem.Id)
            .Concat(new[] { action.DataSetItem });

        return state with
        {
            ChartValues = state.ChartValues with
            {
                Data = (costBasisData with
                {
                    Datasets = datasets
                }),
                CostBasisLoadingValue = LoadingValue.Loaded
            }
        };
    }
}
