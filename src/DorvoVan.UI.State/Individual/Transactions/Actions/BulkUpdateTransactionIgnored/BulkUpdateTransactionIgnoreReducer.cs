/*
 * Marks the bulk ignore operation as Loaded once the effect dispatches its success action after
 * the API call returns.
 */
using DorvoVan.UI.State.Features.Individual.Classify.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.BulkUpdateTransactionIgnored;

public class BulkUpdateTransactionIgnoreReducer : Reducer<ClassifyState, BulkUpdateTransactionIgnoredAction>
{
    public override ClassifyState Reduce(ClassifyState state, BulkUpdateTransactionIgnoredAction action)
    {
        // The failure reducer sets the same value, so success and failure both leave the flag at
        // Loaded.
        return state with
        {
            BulkUpdateTransactionIgnoredLoadingValue = LoadingValue.Loaded
        };
    }
}
