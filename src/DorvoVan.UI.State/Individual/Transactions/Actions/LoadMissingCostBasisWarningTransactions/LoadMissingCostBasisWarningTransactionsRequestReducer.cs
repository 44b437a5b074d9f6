/*
 * Marks the warnings transaction list as loading when a request is dispatched, and copies its
 * filters, sort direction, pagination and request id into TransactionWarningsState.
 */
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.Base;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingCostBasisWarningTransactions;

public class LoadMissingCostBasisWarningTransactionsRequestReducer : Reducer<TransactionWarningsState, LoadMissingCostBasisWarningTransactionsActionRequest>
{
    public override TransactionWarningsState Reduce(TransactionWarningsState state, LoadMissingCostBasisWarningTransactionsActionRequest action)
    {
        // Values are copied as given, so a request with null filters clears the filters held in
        // state.
        return state
            with { TransactionsListLoadingValue = LoadingValue.Loading, TransactionFilters = action.TransactionFilters, SortDirection = action.SortDirection, ClientPaginationDetails = action.ClientPaginationDetails, CurrentRequestId = action.RequestId };
    }
}
