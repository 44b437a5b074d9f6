/*
 * Marks a transaction's capital gains breakdown as Loading as soon as the request action is
 * dispatched.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadCapitalGainsBreakdown;

public class LoadCapitalGainsBreakdownRequestReducer : Reducer<TransactionDetailsState, LoadCapitalGainsBreakdownRequest>
{
    public override TransactionDetailsState Reduce(TransactionDetailsState state,
        LoadCapitalGainsBreakdownRequest action)
    {
        // Replacing the whole entry drops any values from an earlier load for this transaction, so
        // none remain until the success or failure action arrives.
        return state with
        {
            TransactionCapitalGainsBreakdown = state.TransactionCapitalGainsBreakdown.SetItem(
                action.TransactionId,
                new CapitalGainsBreakdown { LoadingValue = LoadingValue.Loading })
        };
    }
}
