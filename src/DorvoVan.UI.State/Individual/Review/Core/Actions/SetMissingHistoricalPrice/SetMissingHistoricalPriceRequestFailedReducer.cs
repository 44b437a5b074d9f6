/*
 * A failed save also ends at Loaded, the same value as success, so this flag shows only whether a
 * save is in flight.
 */
using DorvoVan.UI.State.Features.Individual.Review.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.Core.Actions.SetMissingHistoricalPrice;

public class SetMissingHistoricalPriceRequestFailedReducer : Reducer<ReviewState, SetMissingHistoricalPriceRequestFailedAction>
{
    public override ReviewState Reduce(ReviewState state, SetMissingHistoricalPriceRequestFailedAction action)
    {
        return state with { MissingHistoricalPriceSaving = LoadingValue.Loaded };
    }
    
}
