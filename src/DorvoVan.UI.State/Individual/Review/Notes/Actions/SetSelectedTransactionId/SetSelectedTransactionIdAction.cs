/*
 * Selects a transaction in the notes feature, or clears the selection.
 */
namespace DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.SetSelectedTransactionId;

public record SetSelectedTransactionIdAction
{
    /// <summary>
    /// Null clears the selection and triggers no notes load.
    /// </summary>
    public long? TransactionId { get; init; }
}
