/*
 * Empty failure action, whose type alone matters for reducer matching.
 */
namespace DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.CreateTransactionNote;

public record CreateTransactionNoteRequestFailed
{
}
