using DorvoVan.UI.State.Features.Individual.Review.Notes.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Review.Notes.Store;

public record TransactionNotesState
{
    /// <summary>
    /// Reducers only set this; selecting a transaction never removes notes cached for other ids.
    /// </summary>
    public long? SelectedTransactionId { get; init; }

    /// <summary>
    /// Holds all notes in a dictionary. For each transaction, multiple transaction notes can exist.
    /// We do no filter out, nor delete transaction notes when the user deselects a given transaction.
    /// </summary>
    public IImmutableDictionary<long, IImmutableList<TransactionNote>> TransactionNotesById { get; init; } =
        ImmutableDictionary<long, IImmutableList<TransactionNote>>.Empty;

    /// <summary>
    /// For the add notes / add transaction description modal for a given transaction.
    /// </summary>
    public LoadingValue TransactionDescriptionLoadingValue { get; init; }

    /// <summary>
    /// For the add notes / add transaction description modal for a given transaction.
    /// </summary>
    public LoadingValue TransactionNoteCreationLoadingValue { get; init; }

    /// <summary>
    /// For the notes feed loading and their associated transaction descriptions, for the selected transaction.
    /// </summary>
    public LoadingValue TransactionNoteLoadingValue { get; init; }

    /// <summary>
    /// For individual deletions of notes.
    /// </summary>
    public IImmutableDictionary<Guid, LoadingValue> TransactionNoteDeletionLoadingValueById { get; init; } =
        ImmutableDictionary<Guid, LoadingValue>.Empty;

    /// <summary>
    /// Filters to return all notes by a given transaction id.
    /// Returns an empty list if no transaction id is provided.
    /// </summary>
    public IImmutableList<TransactionNote> GetNotesForTransactionId(
        long? transactionId)
    {
        // A null id returns an empty list rather than throwing, so callers can pass the selection
        // directly.
        if (transactionId == null) return ImmutableList<TransactionNote>.Empty;

        // A missing key and a null entry are treated the same and both give an empty list.
        if (!TransactionNotesById.TryGetValue(transactionId.Value, out var notes) || notes == null)
            return ImmutableList<TransactionNote>.Empty;

        // Sorted oldest first on every call and returned as a new list; equal timestamps keep
        // their stored order because OrderBy is stable.
        return notes.OrderBy(o => o.CreatedAt).ToImmutableList();
    }
}
