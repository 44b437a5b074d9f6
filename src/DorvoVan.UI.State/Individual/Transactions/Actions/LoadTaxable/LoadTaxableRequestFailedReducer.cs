/*
 * On a failed taxable request, removes that transaction's entry from Taxable, returning a copied
 * state.
 */
using Fluxor;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTaxable;

public class LoadTaxableRequestFailedReducer : Reducer<TransactionDetailsState, LoadTaxableRequestFailedAction>
{
    public override TransactionDetailsState Reduce(TransactionDetailsState state, LoadTaxableRequestFailedAction action)
    {
        return state with
        {
            Taxable = state.Taxable.Remove(action.TransactionId)
        };
    }
}
