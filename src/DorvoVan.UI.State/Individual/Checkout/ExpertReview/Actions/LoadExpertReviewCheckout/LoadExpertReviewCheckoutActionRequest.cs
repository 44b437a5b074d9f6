/*
 * Action with no data that asks the loading infrastructure to load ExpertReviewCheckoutState.
 */
using DorvoVan.UI.State.Features.Individual.Checkout.ExpertReview.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Checkout.ExpertReview.Actions.LoadExpertReviewCheckout;

public record LoadExpertReviewCheckoutActionRequest : ILoadAction<ExpertReviewCheckoutState>;
