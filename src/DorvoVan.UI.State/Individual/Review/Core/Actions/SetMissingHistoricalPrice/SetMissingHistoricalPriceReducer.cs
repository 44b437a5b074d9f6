/*
 * On a successful save, sets MissingHistoricalPriceSaving to Loaded, ending the Loading state set
 * when the request was dispatched.
 */
using DorvoVan.UI.State.Features.Individual.Review.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.Core.Actions.SetMissingHistoricalPrice;

public class SetMissingHistoricalPriceReducer : Reducer<ReviewState, SetMissingHistoricalPriceAction>
{
    public override ReviewState Reduce(ReviewState state, SetMissingHistoricalPriceAction action)
    {
        return state with { MissingHistoricalPriceSaving = LoadingValue.Loaded };
    }
    
}
