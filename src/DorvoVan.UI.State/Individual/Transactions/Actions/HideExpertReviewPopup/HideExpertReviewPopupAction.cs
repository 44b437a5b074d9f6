/*
 * Empty signal asking for the expert review popup to be hidden.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.HideExpertReviewPopup;

public record HideExpertReviewPopupAction;
