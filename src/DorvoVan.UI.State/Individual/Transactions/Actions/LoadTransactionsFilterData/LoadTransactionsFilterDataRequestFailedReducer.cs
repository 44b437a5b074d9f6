/*
 * Ends the loading state after a failed filter data request while keeping the previously stored
 * years, classifications and asset ids in state.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionsFilterData;

public class LoadTransactionsFilterDataRequestFailedReducer : Reducer<TransactionsFilterDataState, LoadTransactionsFilterDataRequestActionFailed>
{
    public override TransactionsFilterDataState Reduce(TransactionsFilterDataState state, LoadTransactionsFilterDataRequestActionFailed action)
    => state with
    {
        LoadingValue = LoadingValue.Loaded
    };
}
