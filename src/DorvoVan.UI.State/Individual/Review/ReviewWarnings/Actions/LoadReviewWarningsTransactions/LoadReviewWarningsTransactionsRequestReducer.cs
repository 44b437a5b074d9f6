/*
 * Records a review-warnings load request in the store before its effect runs.
 */
using DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Actions.LoadReviewWarningsTransactions;

public class LoadReviewWarningsTransactionsRequestReducer : Reducer<ReviewWarningsState, LoadReviewWarningsTransactionsRequestAction>
{
    public override ReviewWarningsState Reduce(ReviewWarningsState state, LoadReviewWarningsTransactionsRequestAction action)
    {
        // Sets the state to Loading and copies the request's filters, sort, client pagination and
        // request id, so the state reflects the request in flight.
        return state with {
            LoadingValue = LoadingValue.Loading,
            TransactionFilters = action.TransactionFilters,
            SortDirection = action.SortDirection,
            ClientPaginationDetails = action.ClientPaginationDetails,
            CurrentRequestId = action.RequestId,
        };
    }
}
