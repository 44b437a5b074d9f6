/*
 * Sets both cached members of ReviewState to null, so LoadReviewTransactionsEffect stops restoring
 * them on later loads until they are set again.
 */
using DorvoVan.UI.State.Features.Individual.Review.Core.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.Core.Actions.ResetCachedTransactionFilters;

public class ResetCachedTransactionFiltersReducer : Reducer<ReviewState, ResetCachedTransactionFiltersAction>
{
    public override ReviewState Reduce(ReviewState state, ResetCachedTransactionFiltersAction action)
    {
        return state with
        {
            CachedTransactionFilters = null,
            CachedSortDirection = null
        };
    }

}
