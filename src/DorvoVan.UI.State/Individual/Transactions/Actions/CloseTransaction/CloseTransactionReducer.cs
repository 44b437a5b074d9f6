/*
 * Reducer that collapses one transaction by removing its id from the immutable expanded map.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.CloseTransaction
{
    public class CloseTransactionReducer : Reducer<TransactionDetailsState, CloseTransactionAction>
    {
        public override TransactionDetailsState Reduce(TransactionDetailsState state, CloseTransactionAction action)
        {
            // When the id is absent, the same state instance is returned and no new record is
            // built, so closing id 7 twice changes state only the first time.
            return state.ExpandedByTransactionId.ContainsKey(action.TransactionId)
                ? state with { ExpandedByTransactionId = state.ExpandedByTransactionId.Remove(action.TransactionId) }
                : state;
        }
    }
}
