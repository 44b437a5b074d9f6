/*
 * On a failed bulk save, only the loading flag returns to Loaded. The selection, exclusions and
 * select-all state stay as they were, so the same save can be retried.
 */
using DorvoVan.UI.State.Features.Individual.Classify.Store;
using Fluxor;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Classify.Actions.SaveSelectedTransactions;

public class SaveSelectedTransactionsFailedReducer : Reducer<ClassifyState, SaveSelectedTransactionRequestFailed>
{
    public override ClassifyState Reduce(ClassifyState state, SaveSelectedTransactionRequestFailed action) =>
        state with
        {
            SaveClassificationRequestLoadingValue = LoadingValue.Loaded,
        };
}
