/*
 * Reducer that collapses all transactions by swapping the expanded-by-id map for the shared empty
 * immutable dictionary and leaving every other state field as it was.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using Fluxor;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.CloseAllTransactions
{
    public class CloseAllTransactionsReducer : Reducer<TransactionDetailsState, CloseAllTransactionsAction>
    {
        public override TransactionDetailsState Reduce(TransactionDetailsState state, CloseAllTransactionsAction action)
        {
            return state with { ExpandedByTransactionId = ImmutableDictionary<long, bool>.Empty };
        }
    }
}
