/*
 * When a transaction is selected, this effect requests its notes by dispatching a load request
 * that holds just that id. A null id skips the dispatch, so clearing the selection loads nothing.
 */
using DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.LoadTransactionNotes;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.SetSelectedTransactionId;

public class SetSelectedTransactionIdEffect : Effect<SetSelectedTransactionIdAction>
{
    public override Task HandleAsync(SetSelectedTransactionIdAction action, IDispatcher dispatcher)
    {
        if (action.TransactionId != null)
        {
            // Wraps the single selected id in a one-element list, for example id 42 becomes [42].
            dispatcher.Dispatch(new LoadTransactionNotesRequestAction
            {
                TransactionIds = [action.TransactionId.Value]
            });
        }
        return Task.CompletedTask;
    }
}
