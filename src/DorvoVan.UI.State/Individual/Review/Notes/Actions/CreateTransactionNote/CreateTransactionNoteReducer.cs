/*
 * Appends a newly created note to its transaction's list and marks note creation as Loaded.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Models;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.CreateTransactionNote;

public class CreateTransactionNoteReducer : Reducer<TransactionNotesState, CreateTransactionNoteAction>
{
    public override TransactionNotesState Reduce(TransactionNotesState state, CreateTransactionNoteAction action)
    {
        // A transaction with no entry starts from an empty list. For example, transaction 7 with
        // notes [a, b] ends as [a, b, n], and a transaction with no entry ends as [n]. SetItem
        // adds the entry or replaces it.
        var notes = state.TransactionNotesById.ContainsKey(action.TransactionId)
            ? state.TransactionNotesById[action.TransactionId]
            : ImmutableList<TransactionNote>.Empty;

        return state with
        {
            TransactionNotesById = state.TransactionNotesById.SetItem(action.TransactionId, notes.Add(action.Note)),
            TransactionNoteCreationLoadingValue = LoadingValue.Loaded
        };
    }
}
