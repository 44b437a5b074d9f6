/*
 * Marks a single note's deletion as Loading when its delete request is dispatched. The value is
 * keyed by note id, so several deletions can be tracked at once.
 */
using DorvoVan.UI.State.Features.Individual.Review.Notes.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.DeleteTransactionNote;

public class DeleteTransactionNoteRequestReducer : Reducer<TransactionNotesState, DeleteTransactionNoteRequest>
{
    public override TransactionNotesState Reduce(TransactionNotesState state, DeleteTransactionNoteRequest action)
    {
        return state with
        {
            TransactionNoteDeletionLoadingValueById = state.TransactionNoteDeletionLoadingValueById
                .SetItem(action.TransactionNoteId, LoadingValue.Loading)
        };
    }
}
