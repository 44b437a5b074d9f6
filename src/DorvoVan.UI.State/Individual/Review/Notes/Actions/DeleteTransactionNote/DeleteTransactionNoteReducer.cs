/*
 * Removes a deleted note from its transaction's list and drops that note's deletion loading entry.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Models;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.DeleteTransactionNote;

public class DeleteTransactionNoteReducer : Reducer<TransactionNotesState, DeleteTransactionNoteAction>
{
    public override TransactionNotesState Reduce(TransactionNotesState state, DeleteTransactionNoteAction action)
    {
        // With notes [a, b, c] on transaction 7, deleting b leaves [a, c], and every note with
        // that id is filtered out. A transaction with no entry gets an empty list added rather
        // than staying absent.
        IImmutableList<TransactionNote>? notes = state.TransactionNotesById.ContainsKey(action.TransactionId)
            ? state.TransactionNotesById[action.TransactionId]
            : null;

        notes = notes?.Where(n => n.Id != action.TransactionNoteId).ToImmutableList();

        return state with
        {
            TransactionNoteDeletionLoadingValueById = state.TransactionNoteDeletionLoadingValueById
                .Remove(action.TransactionNoteId),
            TransactionNotesById = state.TransactionNotesById
                .SetItem(action.TransactionId, notes ?? ImmutableList<TransactionNote>.Empty)
        };
    }
}
