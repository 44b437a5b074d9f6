/*
 * Sets MissingHistoricalPriceSaving to Loading when a save request is dispatched. The success and
 * failure actions set it back to Loaded.
 */
using DorvoVan.UI.State.Features.Individual.Review.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.Core.Actions.SetMissingHistoricalPrice;

public class SetMissingHistoricalPriceRequestReducer : Reducer<ReviewState, SetMissingHistoricalPriceRequestAction>
{
    
    public override ReviewState Reduce(ReviewState state, SetMissingHistoricalPriceRequestAction action)
    {
        return state with { MissingHistoricalPriceSaving = LoadingValue.Loading };
    }

}
