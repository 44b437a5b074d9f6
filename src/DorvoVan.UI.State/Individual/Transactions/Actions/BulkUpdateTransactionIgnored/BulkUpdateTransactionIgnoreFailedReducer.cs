/*
 * Sets BulkUpdateTransactionIgnoredLoadingValue back to Loaded when the bulk ignore request fails,
 * ending the Loading value set when the request was dispatched.
 */
using DorvoVan.UI.State.Features.Individual.Classify.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.BulkUpdateTransactionIgnored;

public class BulkUpdateTransactionIgnoreFailedReducer : Reducer<ClassifyState, BulkUpdateTransactionIgnoredActionRequestFailed>
{
    public override ClassifyState Reduce(ClassifyState state, BulkUpdateTransactionIgnoredActionRequestFailed action)
    {
        // All other ClassifyState fields are copied unchanged by the with expression.
        return state with
        {
            BulkUpdateTransactionIgnoredLoadingValue = LoadingValue.Loaded
        };
    }
}
