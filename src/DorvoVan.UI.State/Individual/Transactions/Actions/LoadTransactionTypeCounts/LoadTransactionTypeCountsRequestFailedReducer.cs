/*
 * Ends the type-counts loading state after a failed request without touching the stored counts.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionTypeCounts;
public class LoadTransactionTypeCountsRequestFailedReducer
    : Reducer<TransactionMetadataState, LoadTransactionTypeCountsRequestFailed>
{
    public override TransactionMetadataState Reduce(
        TransactionMetadataState state,
        LoadTransactionTypeCountsRequestFailed action)
    {
        // Only the loading flag changes, so counts from an earlier successful load stay in state.
        return state with {
            TransactionTypeCountsLoadingValue = LoadingValue.Loaded
        };
    }
}
