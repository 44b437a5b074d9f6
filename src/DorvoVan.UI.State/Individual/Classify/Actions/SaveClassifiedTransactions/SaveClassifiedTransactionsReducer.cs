/*
 * Marks the save request as Loading when the save action is dispatched. The effect then runs the
 * request, and the succeeded or failed reducer sets the status back to Loaded.
 */
using DorvoVan.UI.State.Features.Individual.Classify.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Classify.Actions.SaveClassifiedTransactions;

public class SaveClassifiedTransactionsReducer : Reducer<ClassifyState, SaveClassifiedTransactionsAction>
{
    public override ClassifyState Reduce(ClassifyState state, SaveClassifiedTransactionsAction action)
    {
        return state with
        {
            SaveClassificationRequestLoadingValue = LoadingValue.Loading
        };
    }
}
