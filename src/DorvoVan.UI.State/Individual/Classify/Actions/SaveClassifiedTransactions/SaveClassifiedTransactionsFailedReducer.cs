/*
 * Ends the save request's loading status on failure by setting it to Loaded, and unlike the
 * success reducer it keeps all unstaged classifications in place.
 */
using DorvoVan.UI.State.Features.Individual.Classify.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Classify.Actions.SaveClassifiedTransactions;

public class SaveClassifiedTransactionsFailedReducer : Reducer<ClassifyState, SaveClassifiedTransactionsFailed>
{
    public override ClassifyState Reduce(ClassifyState state, SaveClassifiedTransactionsFailed action)
    {
        return state with
        {
            SaveClassificationRequestLoadingValue = LoadingValue.Loaded
        };
    }
}
