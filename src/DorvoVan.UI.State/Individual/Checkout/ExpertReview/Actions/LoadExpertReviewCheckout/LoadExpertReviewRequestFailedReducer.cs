using DorvoVan.UI.State.Features.Individual.Checkout.ExpertReview.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Checkout.ExpertReview.Actions.LoadExpertReviewCheckout;


/// <summary>
/// Reducer handles the Failure of the request for getting prices
/// going from the Loading state to Loaded state and returning appropriate state
/// </summary>
public class LoadExpertReviewRequestFailedReducer : Reducer<ExpertReviewCheckoutState, LoadExpertReviewCheckoutRequestFailed>
{
    /// <summary>
    /// Only the loading flag changes. The previous checkout data and the enabled flag are kept as
    /// they were, so a failure cannot be told apart from success by LoadingValue alone.
    /// </summary>
    public override ExpertReviewCheckoutState Reduce(ExpertReviewCheckoutState state, LoadExpertReviewCheckoutRequestFailed action) => state with
    {
        LoadingValue = LoadingValue.Loaded
    };

}
