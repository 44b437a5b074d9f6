/*
 * Request to create a note on a transaction. The effect completes Result with true on success and
 * false on a caught API failure, so whoever dispatched it can await the outcome.
 */
using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.CreateTransactionNote;

public record CreateTransactionNoteRequestAction : IActionResult<bool>
{
    public required long TransactionId { get; init; }
    public required string Body { get; init; }
    public required string AuthorName { get; init; }
    public required string AuthorUserRole { get; init; }
    public required Uri Link { get; init; }

    public TaskCompletionSource<bool> Result { get; init; } = new();
}
