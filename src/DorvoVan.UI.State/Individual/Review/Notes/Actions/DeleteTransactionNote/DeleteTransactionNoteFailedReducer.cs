/*
 * When a note's deletion fails, its deletion value is set to Unloaded rather than removed, and the
 * note stays in its list. The entry is keyed by note id only.
 */
using DorvoVan.UI.State.Features.Individual.Review.Notes.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.DeleteTransactionNote;

public class DeleteTransactionNoteFailedReducer : Reducer<TransactionNotesState, DeleteTransactionNoteRequestFailed>
{
    public override TransactionNotesState Reduce(TransactionNotesState state, DeleteTransactionNoteRequestFailed action)
    {
        return state with
        {
            TransactionNoteDeletionLoadingValueById = state.TransactionNoteDeletionLoadingValueById
                .SetItem(action.TransactionNoteId, LoadingValue.Unloaded)
        };
    }
}
