/*
 * Turns a query change for the review-warnings list into a new load request when the action asks
 * for one. The request is built from the current individual id, accounts and warning ids, with the
 * query's filters, sort and pagination. Whether or not a load is requested, the effect then clears
 * selected transactions and closes all opened transactions.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Classify.Actions.ClearAllSelectedTransactions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Actions.LoadReviewWarningsTransactions;
using DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.CloseAllTransactions;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Actions.SetReviewWarningsQuery;

public class SetReviewWarningsQueryEffect : Effect<SetReviewWarningsQueryAction>
{
    private readonly IIndividualProvider _individualProvider;
    private readonly IState<ReviewWarningsState> _reviewWarningsState;
    private readonly IState<AccountsState> _accountsState;
    private readonly IState<TransactionWarningsState> _transactionWarningsState;

    public SetReviewWarningsQueryEffect(
        IIndividualProvider individualProvider,
        IState<ReviewWarningsState> reviewWarningsState,
        IState<AccountsState> accountsState,
        IState<TransactionWarningsState> transactionWarningsState)
    {
        _individualProvider = individualProvider;
        _reviewWarningsState = reviewWarningsState;
        _accountsState = accountsState;
        _transactionWarningsState = transactionWarningsState;
    }

    public override async Task HandleAsync(SetReviewWarningsQueryAction action, IDispatcher dispatcher)
    {
        // Skipped when the caller has already loaded or is about to load, as the load effect does
        // on first load.
        if (action.LoadTransactions) {
            var individualId = await _individualProvider.GetIndividualId();

            // The filters from the query replace the request's default filters, so they must
            // already contain the NotIgnored and TransactionIds entries the list needs.
            dispatcher.Dispatch(new LoadReviewWarningsTransactionsRequestAction(
                individualId,
                _accountsState.Value.Accounts,
                _transactionWarningsState.Value.DistinctIds
            ) {
                TransactionFilters = action.TransactionFilters,
                SortDirection = action.SortDirection,
                ClientPaginationDetails = action.ClientPaginationDetails ?? new ClientPaginationDetails {
                    PageNumbers = [1],
                    PageItemLimit = _reviewWarningsState.Value.PageSize,
                    QueryId = null
                },
                LoadPortfolioData = action.LoadPortfolioData
            });
        }

        // Clears selections and closes open transactions even when no load is dispatched, because
        // the shown rows may no longer match the new query.
        dispatcher.Dispatch(new ClearAllSelectedTransactionsAction());
        dispatcher.Dispatch(new CloseAllTransactionsAction());
    }
}
