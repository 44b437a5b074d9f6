/*
 * Fluxor reducers that move the market-value chart in PortfolioState through its load cycle. A
 * request marks the series as loading and records the chosen period. The loaded action swaps the
 * market-value dataset into the chart data. A failure only clears the loading flag and keeps
 * whatever datasets were shown before.
 */
using Fluxor;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadMarketValueTimeSeries;

public class LoadMarketValueTimeSeriesRequestReducer: Reducer<PortfolioState, LoadMarketValueTimeSeriesRequestAction>
{
    public override PortfolioState Reduce(PortfolioState state, LoadMarketValueTimeSeriesRequestAction action)
    {
        return state with
        {
            ChartValues = state.ChartValues with
            {
                MarketValueLoadingValue = LoadingValue.Loading,
                SelectedTimePeriod = action.TimePeriod
            }
        };
    }
}

public class LoadMarketValueTimeSeriesReducer : Reducer<PortfolioState, LoadMarketValueTimeSeriesAction>
{
    public override PortfolioState Reduce(PortfolioState state, LoadMarketValueTimeSeriesAction action)
    {
        // When chart data is missing, a new object is used, so the first load also works.
        var dataSets = state.ChartValues.Data ?? new();

        // Any dataset with the same Id is removed before the new one is prepended, so only one
        // market-value series is kept and it comes first, while other series keep their order.
        var updatedDataSets = dataSets.Datasets
            .Where(x => x.Id != action.DataSetItem.Id)
            .Prepend(action.DataSetItem);

        return state with
        {
            ChartValues = state.ChartValues with
            {
                Data = dataSets with
                {
                    Datasets = updatedDataSets
                },
                MarketValueLoadingValue = LoadingValue.Loaded
            }
        };
    }
}

public class LoadMarketValueTimeSeriesFailedReducer : Reducer<PortfolioState, LoadMarketValueTimeSeriesRequestFailed>
{
    public override PortfolioState Reduce(PortfolioState state, LoadMarketValueTimeSeriesRequestFailed action) =>
        state with
        {
            ChartValues = state.ChartValues with
            {
                MarketValueLoadingValue = LoadingValue.Loaded
            }
        };
}
