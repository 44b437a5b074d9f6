/*
 * When fetching tax activity fails, sets TaxActivityLoadingValue to Loaded and leaves
 * TaxActivityValues unchanged, so values from an earlier load stay in state.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadTaxActivity;

public class LoadTaxActivityFailedReducer : Reducer<PortfolioState, LoadTaxActivityFailedRequestAction>
{
    public override PortfolioState Reduce(PortfolioState state, LoadTaxActivityFailedRequestAction action) =>
        state with
        {
            TaxActivityLoadingValue = LoadingValue.Loaded
        };
}
