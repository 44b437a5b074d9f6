/*
 * Copies the selected id, including null, into the notes state. Notes already loaded for earlier
 * selections stay in the state untouched.
 */
using DorvoVan.UI.State.Features.Individual.Review.Notes.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.SetSelectedTransactionId;

public class SetSelectedTransactionIdReducer : Reducer<TransactionNotesState, SetSelectedTransactionIdAction>
{
    public override TransactionNotesState Reduce(TransactionNotesState state, SetSelectedTransactionIdAction action)
    {
        return state with
        {
            SelectedTransactionId = action.TransactionId
        };
    }
}
