/*
 * On a failed breakdown load, replaces the transaction's entry with a breakdown marked Loaded so
 * that it leaves the Loading state.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadCapitalGainsBreakdown;

public class LoadCapitalGainsBreakdownRequestFailedReducer : Reducer<TransactionDetailsState, LoadCapitalGainsBreakdownRequestFailed>
{
    public override TransactionDetailsState Reduce(TransactionDetailsState state, LoadCapitalGainsBreakdownRequestFailed action)
    {
        // Only LoadingValue is set here, so the value maps keep whatever CapitalGainsBreakdown
        // initialises them to, and no error flag is stored.
        return state with
        {
            TransactionCapitalGainsBreakdown = state.TransactionCapitalGainsBreakdown.SetItem(
                action.TransactionId,
                new CapitalGainsBreakdown { LoadingValue = LoadingValue.Loaded })
        };
    }
}
