/*
 * Success action that carries a created note, already in local model form, and its transaction's
 * id.
 */
using DorvoVan.UI.State.Features.Individual.Review.Notes.Models;

namespace DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.CreateTransactionNote;

public record CreateTransactionNoteAction
{
    public required long TransactionId { get; init; }
    public required TransactionNote Note { get; init; }
}
