/*
 * While a bulk save is in flight, the loading flag is set to Loading. It stays there until the
 * success reducer or the failure reducer sets it back to Loaded.
 */
using DorvoVan.UI.State.Features.Individual.Classify.Store;
using Fluxor;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Classify.Actions.SaveSelectedTransactions;

public class SaveSelectedTransactionsRequestReducer : Reducer<ClassifyState, SaveSelectedTransactionActionRequest>
{
    public override ClassifyState Reduce(ClassifyState state, SaveSelectedTransactionActionRequest action) =>
        state with
        {
            SaveClassificationRequestLoadingValue = LoadingValue.Loading
        };
}
