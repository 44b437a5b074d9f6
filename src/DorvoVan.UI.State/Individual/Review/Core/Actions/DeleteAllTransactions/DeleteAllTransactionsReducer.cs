/*
 * Reducer that resets the review state to ReviewState.Empty when a
 * DeleteTransactionsCompleteAction has DeleteAll set; partial deletions return the same state
 * instance unchanged.
 */
using DorvoVan.UI.State.Features.Individual.Core.Actions.DeleteTransactions;
using DorvoVan.UI.State.Features.Individual.Review.Core.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.Core.Actions.DeleteAllTransactions;

public class DeleteAllTransactionsReducer : Reducer<ReviewState, DeleteTransactionsCompleteAction>
{
    public override ReviewState Reduce(ReviewState state, DeleteTransactionsCompleteAction action)
    {
        if (!action.DeleteAll)
            return state;

        return ReviewState.Empty;
    }
}
