/*
 * Marks expert-review checkout state as Loading when the load request is dispatched, before the
 * effect answers.
 */
using DorvoVan.UI.State.Features.Individual.Checkout.ExpertReview.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Checkout.ExpertReview.Actions.LoadExpertReviewCheckout;

public class LoadExpertReviewRequestReducer : Reducer<ExpertReviewCheckoutState, LoadExpertReviewCheckoutActionRequest>
{
    /// <summary>
    /// Other fields are kept, so earlier payment data stays in state while loading.
    /// </summary>
    public override ExpertReviewCheckoutState Reduce(ExpertReviewCheckoutState state, LoadExpertReviewCheckoutActionRequest action) => state with {
        LoadingValue = LoadingValue.Loading
    };
}
