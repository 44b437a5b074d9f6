/*
 * Copies the query's filters and sort direction onto ReviewState. It leaves transaction ids,
 * pagination and loading status unchanged, and the matching effect does any loading.
 */
using DorvoVan.UI.State.Features.Individual.Review.Core.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.Core.Actions.SetReviewQuery;

public class SetReviewQueryReducer : Reducer<ReviewState, SetReviewQueryAction>
{
    public override ReviewState Reduce(ReviewState state, SetReviewQueryAction action)
    {
        return state with
        {
            TransactionFilters = action.TransactionFilters,
            SortDirection = action.SortDirection
        };
    }
}
