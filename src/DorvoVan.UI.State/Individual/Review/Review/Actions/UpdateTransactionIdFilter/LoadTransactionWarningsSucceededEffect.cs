/*
 * After transaction warnings load successfully, re-dispatches SetReviewQueryAction built from the
 * current ReviewState. The action carries the same filters, sort direction, page size and server
 * page numbers, with LoadPortfolioData set to false. The state is read when this effect handles
 * the action, not when the warnings request was made.
 */
using DorvoVan.UI.State.Features.Individual.Review.Core.Actions.SetReviewQuery;
using DorvoVan.UI.State.Features.Individual.Review.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionWarnings;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using Fluxor;


namespace DorvoVan.UI.State.Features.Individual.Review.Review.Actions.UpdateTransactionIdFilter;

public class LoadTransactionWarningsSucceededEffect : Effect<LoadTransactionWarningsSucceededAction>
{
    private readonly IState<ReviewState> _reviewState;

    public LoadTransactionWarningsSucceededEffect(IState<ReviewState> reviewState)
    {
        _reviewState = reviewState;
    }

    public override Task HandleAsync(LoadTransactionWarningsSucceededAction action, IDispatcher dispatcher)
    {
        // A null ServerPaginationDetails or a null LedgerVersion counts as having no ledger data,
        // and in that case nothing is dispatched.
        var hasLedgerData = _reviewState.Value.ServerPaginationDetails?.LedgerVersion != null;

        if (hasLedgerData)
        {
            dispatcher.Dispatch(new SetReviewQueryAction
            {
                TransactionFilters = _reviewState.Value.TransactionFilters,
                SortDirection = _reviewState.Value.SortDirection,
                ClientPaginationDetails = new ClientPaginationDetails
                {
                    PageItemLimit = _reviewState.Value.PageSize,
                    PageNumbers = _reviewState.Value.ServerPaginationDetails?.PageNumbers,
                },
                LoadPortfolioData = false
            });
        }

        return Task.CompletedTask;
    }
}
