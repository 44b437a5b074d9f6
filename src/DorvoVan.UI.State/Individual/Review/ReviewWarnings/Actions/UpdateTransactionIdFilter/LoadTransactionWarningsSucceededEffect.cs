/*
 * Reloads the review-warnings list when the set of warning transaction ids is loaded again. It
 * keeps the current filters, sort, page size and pages, and swaps in the new ids through
 * SetReviewWarningsQueryAction.
 */
using DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Actions.SetReviewWarningsQuery;
using DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionWarnings;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Actions.UpdateTransactionIdFilter;

public class LoadTransactionWarningsSucceededEffect : Effect<LoadTransactionWarningsSucceededAction>
{
    private readonly IState<ReviewWarningsState> _reviewWarningsState;

    public LoadTransactionWarningsSucceededEffect(IState<ReviewWarningsState> reviewWarningsState)
    {
        _reviewWarningsState = reviewWarningsState;
    }

    public override Task HandleAsync(LoadTransactionWarningsSucceededAction action, IDispatcher dispatcher) {
        // Nothing is dispatched until the state holds server pagination details with a ledger
        // version, so this does not start a query before the list has one.
        if (_reviewWarningsState.Value.ServerPaginationDetails?.LedgerVersion != null) {
            // Null filters start from an empty TransactionFilters, so only the id filter is set in
            // that case.
            dispatcher.Dispatch(new SetReviewWarningsQueryAction {
                TransactionFilters =
                    (_reviewWarningsState.Value.TransactionFilters ?? new TransactionFilters()) with {
                        TransactionIds = new FilterItemMultiValue<long> {
                            Values = action.DistinctIds
                        },
                    },
                SortDirection = _reviewWarningsState.Value.SortDirection,
                ClientPaginationDetails = new ClientPaginationDetails {
                    PageItemLimit = _reviewWarningsState.Value.PageSize, PageNumbers = _reviewWarningsState.Value.ServerPaginationDetails?.PageNumbers
                },
                LoadPortfolioData = false
            });
        }
        
        return Task.CompletedTask;
    }
}
