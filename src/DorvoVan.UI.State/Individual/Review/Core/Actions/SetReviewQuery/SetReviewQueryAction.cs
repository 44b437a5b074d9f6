/*
 * Handles a change to the review query. When the action asks for transactions to be loaded, it
 * fetches the individual id and dispatches a review transaction load request that carries the
 * query's filters, sort direction, pagination and portfolio flag. It then dispatches actions that
 * clear the selected transactions and close all transactions, whether or not a load was requested.
 */
using DorvoVan.UI.State.Features.Individual.Classify.Actions.ClearAllSelectedTransactions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Review.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.Base;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.CloseAllTransactions;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.Core.Actions.SetReviewQuery;

public record SetReviewQueryAction : SetQueryActionBase;

public class SetReviewQueryEffect : Effect<SetReviewQueryAction>
{
    private readonly IIndividualProvider _individualProvider;
    private readonly IState<ReviewState> _reviewState;
    private readonly IState<Accounts.Core.Store.AccountsState> _accountsState;
    public SetReviewQueryEffect(
        IIndividualProvider individualProvider,
        IState<ReviewState> reviewState,
        IState<Accounts.Core.Store.AccountsState> accountsState)
    {
        _individualProvider = individualProvider;
        _reviewState = reviewState;
        _accountsState = accountsState;
    }

    public override async Task HandleAsync(SetReviewQueryAction action, IDispatcher dispatcher)
    {
        if (action.LoadTransactions)
        {
            // The id is awaited first, so the load request is dispatched only after the provider
            // has answered.
            var individualId = await _individualProvider.GetIndividualId();

            // If the action brings no pagination, the request starts at page 1, with the page size
            // taken from ReviewState (50 by default) and no query id.
            dispatcher.Dispatch(new LoadReviewTransactions.LoadReviewTransactionsActionRequest(individualId, _accountsState.Value.Accounts)
            {
                TransactionFilters = action.TransactionFilters,
                SortDirection = action.SortDirection,
                ClientPaginationDetails = action.ClientPaginationDetails ?? new()
                {
                    PageNumbers = new[]{1},
                    PageItemLimit = _reviewState.Value.PageSize,
                    QueryId = null,
                },
                LoadPortfolioData = action.LoadPortfolioData,
            });
        }

        // These two dispatches run on every query change, including ones that skip loading.
        dispatcher.Dispatch(new ClearAllSelectedTransactionsAction());
        
        dispatcher.Dispatch(new CloseAllTransactionsAction());
    }
}
