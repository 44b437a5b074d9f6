/*
 * Marks the action's transaction as expanded by setting its id to true in ExpandedByTransactionId;
 * SetItem overwrites an existing entry, so expanding the same transaction twice still leaves one
 * entry.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.ExpandTransaction;

public class ExpandTransactionReducer : Reducer<TransactionDetailsState, ExpandTransactionAction>
{
    public override TransactionDetailsState Reduce(TransactionDetailsState state, ExpandTransactionAction action)
    {
        return state with
        {
            ExpandedByTransactionId = state.ExpandedByTransactionId.SetItem(action.Transaction.Id, true)
        };
    }
}
