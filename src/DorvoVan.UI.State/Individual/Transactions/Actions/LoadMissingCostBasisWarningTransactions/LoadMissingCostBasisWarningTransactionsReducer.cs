/*
 * Fluxor reducer that copies the transaction ids and server pagination details from the action
 * into TransactionWarningsState and marks the transaction list as loaded. The earlier ids and
 * pagination are replaced rather than merged, and the other state fields are kept.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingCostBasisWarningTransactions;

public class LoadMissingCostBasisWarningTransactionsReducer : Reducer<TransactionWarningsState, LoadMissingCostBasisWarningTransactionsAction>
{
    public override TransactionWarningsState Reduce(TransactionWarningsState state, LoadMissingCostBasisWarningTransactionsAction action)
    {
        return state with
        {
            TransactionIds = action.TransactionIds,
            ServerPaginationDetails = action.ServerPaginationDetails,
            TransactionsListLoadingValue = LoadingValue.Loaded
        };
    }
}
