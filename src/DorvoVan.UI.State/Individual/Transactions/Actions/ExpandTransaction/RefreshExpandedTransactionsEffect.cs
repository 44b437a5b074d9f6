/*
 * Re-requests details and taxable state for each transaction recorded in ExpandedByTransactionId,
 * looking each id up in TransactionsById. Only dispatching happens here, so the task completes at
 * once.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.RefreshExpandedTransactions;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using Fluxor;
using System.Threading.Tasks;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTaxable;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionDetails;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.ExpandTransaction;

public class RefreshExpandedTransactionsEffect : Effect<RefreshExpandedTransactionsAction>
{
    private readonly IState<TransactionDetailsState> _transactionDetailsState;
    
    public RefreshExpandedTransactionsEffect(IState<TransactionDetailsState> transactionDetailsState)
    {
        _transactionDetailsState = transactionDetailsState;
    }

    public override Task HandleAsync(RefreshExpandedTransactionsAction action,
        IDispatcher dispatcher)
    {
        // Keys are iterated whatever their bool value, so an entry stored as false is refreshed as
        // well.
        foreach (var transactionId in _transactionDetailsState.Value.ExpandedByTransactionId.Keys)
        {
            // Ids without a loaded transaction, or with a null one, are skipped; unlike expanding,
            // no capital gains or record label loads are requested.
            if (_transactionDetailsState.Value.TransactionsById.TryGetValue(transactionId, out var transaction) && transaction is not null)
            {
                dispatcher.Dispatch(new LoadTransactionDetailsActionRequest { Transaction = transaction });
                dispatcher.Dispatch(new LoadTaxableRequestAction { Transaction = transaction });
            }
        }

        return Task.CompletedTask;
    }
}
