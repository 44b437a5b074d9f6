/*
 * Stores fetched type counts in TransactionMetadataState and marks their loading as finished.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionTypeCounts;

public class LoadTransactionTypeCountsReducer : Reducer<TransactionMetadataState, LoadTransactionTypeCountsAction>
{
    public override TransactionMetadataState Reduce(
        TransactionMetadataState state,
        LoadTransactionTypeCountsAction action)
    {
        // Replaces the counts wholesale with the action's value rather than merging, and sets
        // Loaded in the same copy.
        return state with
        {
            TransactionTypeCounts = action.TransactionTypeCounts,
            TransactionTypeCountsLoadingValue = LoadingValue.Loaded
        };
    }
}
