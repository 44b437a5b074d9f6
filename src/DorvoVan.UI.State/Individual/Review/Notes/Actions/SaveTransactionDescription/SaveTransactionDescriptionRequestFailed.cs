/*
 * Data-less action that signals a transaction description save request failed.
 */
namespace DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.SaveTransactionDescription;

public record SaveTransactionDescriptionRequestFailed;
