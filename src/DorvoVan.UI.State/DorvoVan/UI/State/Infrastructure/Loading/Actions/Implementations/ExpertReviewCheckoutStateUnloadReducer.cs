/*
 * Handles UnloadStateAction<ExpertReviewCheckoutState> by replacing the state with its Unload
 * result, through the base reducer.
 */
using DorvoVan.UI.State.Features.Individual.Checkout.ExpertReview.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions.Implementations;

public class ExpertReviewCheckoutStateUnloadReducer : UnloadStateReducer<ExpertReviewCheckoutState>
{
}
