/*
 * Ends a failed details load for one transaction id. An existing entry keeps its previous data and
 * is marked Loaded, so the loading indicator clears. When no entry exists, Remove is called and
 * the state stays as it was.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionDetails;

public class LoadTransactionDetailsRequestFailedReducer : Reducer<TransactionDetailsState,
    LoadTransactionDetailsRequestFailed>
{
    public override TransactionDetailsState Reduce(TransactionDetailsState state,
        LoadTransactionDetailsRequestFailed action)
    {
        var detailsFound =
            state.TransactionDetails.TryGetValue(action.TransactionId, out var transactionDetails);

        return state with
        {
            TransactionDetails = detailsFound
                ? state.TransactionDetails.SetItem(action.TransactionId,
                    transactionDetails! with { LoadingValue = LoadingValue.Loaded })
                : state.TransactionDetails.Remove(action.TransactionId)
        };
    }
}
