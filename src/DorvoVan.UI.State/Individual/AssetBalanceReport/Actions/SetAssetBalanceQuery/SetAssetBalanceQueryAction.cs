/*
 * Handles a balance query change in two places: the reducer copies the filters and sort direction
 * into AssetBalanceReportState, and the effect can reload the report's transactions and then
 * closes all open transactions. Fluxor runs reducers before effects, so the state already holds
 * the new query when HandleAsync runs. When LoadTransactions is set, the effect dispatches a load
 * request and awaits its Result before completing the action's own Result. Callers awaiting that
 * Result therefore resume only after the transactions load finishes.
 */
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalanceReportTransactions;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.Base;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.CloseAllTransactions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.SetAssetBalanceQuery;

public record SetAssetBalanceQueryAction : SetQueryActionBase;

public class SetAssetBalanceQueryEffect : Effect<SetAssetBalanceQueryAction>
{
    private readonly IState<TransactionWarningsState> _transactionWarningsState;

    public SetAssetBalanceQueryEffect(IState<TransactionWarningsState> transactionWarningsState)
    {
        _transactionWarningsState = transactionWarningsState;
    }

    public override async Task HandleAsync(SetAssetBalanceQueryAction action, IDispatcher dispatcher)
    {
        // Without this flag, no load request is dispatched and only the close-all action below is
        // sent.
        if (action.LoadTransactions)
        {
            // The reload always starts from page 1, and the page size comes from
            // TransactionWarningsState rather than from the balance report state.
            var loadTransactionsAction = new LoadBalanceReportTransactionsActionRequest
            {
                TransactionFilters  = action.TransactionFilters,
                SortDirection       = action.SortDirection,
                ClientPaginationDetails = new ClientPaginationDetails
                {
                    PageNumbers   = [1],
                    PageItemLimit = _transactionWarningsState.Value.PageSize
                }
            };
            
            dispatcher.Dispatch(loadTransactionsAction);
            
            // This waits for whichever handler completes the load request's Result, so the steps
            // below run only after loading ends.
            await loadTransactionsAction.Result.Task;
            
            // This signals the action's dispatcher that the reload has finished.
            action.Result.SetResult();
        }
        
        // This runs on both paths, after any reload, so transactions expanded under the old query
        // are closed.
        dispatcher.Dispatch(new CloseAllTransactionsAction());
    }
}

public class SetAssetBalanceQueryReducer : Reducer<AssetBalanceReportState, SetAssetBalanceQueryAction>
{
    public override AssetBalanceReportState Reduce(AssetBalanceReportState state, SetAssetBalanceQueryAction action)
    {
        // Filters and sort direction are overwritten together, so a null in the action clears the
        // stored value.
        return state with
        {
            TransactionFilters = action.TransactionFilters,
            SortDirection      = action.SortDirection
        };
    }
}
