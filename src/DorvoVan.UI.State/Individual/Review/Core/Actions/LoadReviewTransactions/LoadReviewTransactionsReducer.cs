/*
 * Applies a loaded page to ReviewState. The transaction ids and server pagination from
 * LoadReviewTransactionsAction replace the old ones, and loading is marked Loaded, while filters
 * and sort stay as the request set them.
 */
using DorvoVan.UI.State.Features.Individual.Review.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.Core.Actions.LoadReviewTransactions;

public class LoadReviewTransactionsReducer : Reducer<ReviewState, LoadReviewTransactionsAction>
{
    
    public override ReviewState Reduce(ReviewState state, LoadReviewTransactionsAction action)
    {
        return state with
        {
            TransactionIds = action.TransactionIds,
            ServerPaginationDetails = action.ServerPaginationDetails,
            LoadingValue = LoadingValue.Loaded
        };
    }

}
