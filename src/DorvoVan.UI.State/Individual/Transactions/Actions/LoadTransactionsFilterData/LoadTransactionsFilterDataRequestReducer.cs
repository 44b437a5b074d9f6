/*
 * Marks filter data as Loading when a request is dispatched; a silent load leaves LoadingValue
 * unchanged, e.g. a Loaded state stays Loaded while the refresh runs.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionsFilterData;

public class LoadTransactionsFilterDataRequestReducer : Reducer<TransactionsFilterDataState, LoadTransactionsFilterDataRequestAction>
{
    public override TransactionsFilterDataState Reduce(TransactionsFilterDataState state, LoadTransactionsFilterDataRequestAction action)
    => state with
    {
        LoadingValue = action.SilentLoad ? state.LoadingValue : LoadingValue.Loading
    };
}
