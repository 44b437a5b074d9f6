/*
 * Message records for deleting a transaction note: the action and the request carry both the
 * transaction id and the note id, while the failure record carries only the note id.
 */
namespace DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.DeleteTransactionNote;

/////////////
/// Action
/////////////

public record DeleteTransactionNoteAction
{
    public required long TransactionId { get; init; }
    public required Guid TransactionNoteId { get; init; }
}

/////////////
/// Effect
/////////////

public record DeleteTransactionNoteRequest
{
    public required long TransactionId { get; init; }
    public required Guid TransactionNoteId { get; init; }
}

public record DeleteTransactionNoteRequestFailed
{
    public required Guid TransactionNoteId { get; init; }
}
