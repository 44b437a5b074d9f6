/*
 * When a load request is dispatched, marks ReviewState as Loading and copies the request's
 * filters, sort, client pagination and request id. Fluxor runs reducers before effects, so this
 * stores the request as it was built. Overrides chosen later in LoadReviewTransactionsEffect reach
 * state through the actions it dispatches.
 */
using DorvoVan.UI.State.Features.Individual.Review.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.Core.Actions.LoadReviewTransactions;

public class LoadReviewTransactionsRequestReducer : Reducer<ReviewState, LoadReviewTransactionsActionRequest>
{
    
    public override ReviewState Reduce(ReviewState state, LoadReviewTransactionsActionRequest action)
    {
        return state with
        {
            LoadingValue = LoadingValue.Loading,
            TransactionFilters = action.TransactionFilters,
            SortDirection = action.SortDirection,
            ClientPaginationDetails = action.ClientPaginationDetails,
            CurrentRequestId = action.RequestId
        };
    }

}
