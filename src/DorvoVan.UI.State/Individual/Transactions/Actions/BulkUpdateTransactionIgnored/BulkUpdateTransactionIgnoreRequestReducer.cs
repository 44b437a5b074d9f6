/*
 * Sets the bulk ignore loading value to Loading when the request action is dispatched; the success
 * or failure action later sets it back to Loaded.
 */
using DorvoVan.UI.State.Features.Individual.Classify.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.BulkUpdateTransactionIgnored;

public class BulkUpdateTransactionIgnoreRequestReducer : Reducer<ClassifyState, BulkUpdateTransactionIgnoredActionRequest>
{
    public override ClassifyState Reduce(ClassifyState state, BulkUpdateTransactionIgnoredActionRequest action)
    {
        return state with
        {
            BulkUpdateTransactionIgnoredLoadingValue = LoadingValue.Loading
        };
    }
}
