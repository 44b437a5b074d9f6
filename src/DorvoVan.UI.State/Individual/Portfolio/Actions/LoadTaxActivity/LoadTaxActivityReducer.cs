using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadTaxActivity;

/// <summary>
/// Loads the list of tax activity data into the store
/// </summary>
public class LoadTaxActivityReducer : Reducer<PortfolioState, LoadTaxActivityAction>
{
    /// <summary>
    /// Replaces the whole list rather than merging it, and marks tax activity as loaded in the same
    /// step.
    /// </summary>
    public override PortfolioState Reduce(PortfolioState state, LoadTaxActivityAction action) => 
        state with
        {
            TaxActivityLoadingValue = LoadingValue.Loaded,
            TaxActivityValues = action.TaxActivityValues
        };
}
