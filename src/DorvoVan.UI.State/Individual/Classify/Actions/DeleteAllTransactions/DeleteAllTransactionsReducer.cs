/*
 * Resets Classify state to ClassifyState.Empty when the shared delete-complete action reports that
 * every transaction was deleted.
 */
using DorvoVan.UI.State.Features.Individual.Classify.Store;
using DorvoVan.UI.State.Features.Individual.Core.Actions.DeleteTransactions;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Classify.Actions.DeleteAllTransactions;

public class DeleteAllTransactionsReducer : Reducer<ClassifyState, DeleteTransactionsCompleteAction>
{
    public override ClassifyState Reduce(ClassifyState state, DeleteTransactionsCompleteAction action)
    {
        // For partial deletions the same state instance is returned, so Classify is left
        // untouched.
        if (!action.DeleteAll)
        {
            return state;
        }

        return ClassifyState.Empty;
    }
}
