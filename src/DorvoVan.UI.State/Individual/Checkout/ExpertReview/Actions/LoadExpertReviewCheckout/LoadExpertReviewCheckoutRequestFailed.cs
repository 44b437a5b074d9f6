/*
 * Action with no data that signals the expert-review checkout load failed.
 */
namespace DorvoVan.UI.State.Features.Individual.Checkout.ExpertReview.Actions.LoadExpertReviewCheckout;

public record LoadExpertReviewCheckoutRequestFailed;
