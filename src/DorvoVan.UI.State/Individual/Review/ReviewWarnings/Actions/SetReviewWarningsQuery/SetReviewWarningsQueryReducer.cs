/*
 * Stores a new review-warnings query in the state.
 */
using DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Actions.SetReviewWarningsQuery;

public class SetReviewWarningsQueryReducer : Reducer<ReviewWarningsState, SetReviewWarningsQueryAction>
{
    public override ReviewWarningsState Reduce(ReviewWarningsState state, SetReviewWarningsQueryAction action)
    {
        // Only filters and sort change; loading flag, pagination and request id stay as they are
        // until a load request is reduced.
        return state with {
            TransactionFilters = action.TransactionFilters,
            SortDirection = action.SortDirection
        };
    }
}
