/*
 * Marker action for saving a transaction description; it carries no data.
 */
namespace DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.SaveTransactionDescription;

public record SaveTransactionDescriptionAction;
