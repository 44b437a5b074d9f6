/*
 * Marks type counts as Loading when a LoadTransactionTypeCountsActionRequest is dispatched; the
 * success or failure reducer later sets Loaded.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionTypeCounts;

public class
    LoadTransactionTypeCountsRequestReducer : Reducer<TransactionMetadataState, LoadTransactionTypeCountsActionRequest>
{
    public override TransactionMetadataState Reduce(
        TransactionMetadataState state,
        LoadTransactionTypeCountsActionRequest action)
    {
        // Existing counts are kept while loading.
        return state with { TransactionTypeCountsLoadingValue = LoadingValue.Loading };
    }
}
