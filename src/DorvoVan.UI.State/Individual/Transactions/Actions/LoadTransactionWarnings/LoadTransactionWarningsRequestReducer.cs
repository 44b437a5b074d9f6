/*
 * Moves the warnings state to Loading when a request is dispatched, unless the request is silent.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionWarnings;

public class LoadTransactionWarningsRequestReducer : Reducer<TransactionWarningsState, LoadTransactionWarningsActionRequest>
{
    public override TransactionWarningsState Reduce(TransactionWarningsState state, LoadTransactionWarningsActionRequest action)
    {
        // A silent load keeps whatever LoadingValue is current, so a refresh over loaded data
        // stays Loaded.
        return state with {
            LoadingValue = action.SilentLoad
                ? state.LoadingValue
                : LoadingValue.Loading
        };
    }
}
