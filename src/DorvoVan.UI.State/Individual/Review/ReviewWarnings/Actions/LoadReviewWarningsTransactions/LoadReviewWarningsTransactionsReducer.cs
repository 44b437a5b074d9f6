/*
 * Replaces the review warnings transaction ids and pagination details with the values from the
 * action, then marks loading as Loaded. Earlier ids are overwritten, not merged, so each load
 * shows only the page it carried.
 */
using DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Actions.LoadReviewWarningsTransactions;

public class LoadReviewWarningsTransactionsReducer : Reducer<ReviewWarningsState, LoadReviewWarningsTransactionsAction>
{
    public override ReviewWarningsState Reduce(
        ReviewWarningsState state,
        LoadReviewWarningsTransactionsAction action) =>
        state with
        {
            TransactionIds = action.TransactionIds,
            ServerPaginationDetails = action.ServerPaginationDetails,
            LoadingValue = LoadingValue.Loaded
        };
}
