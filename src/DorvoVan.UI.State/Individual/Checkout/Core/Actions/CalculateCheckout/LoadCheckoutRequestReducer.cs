/*
 * Runs as soon as a recalculation is requested. It marks the state as loading and applies the
 * chosen tier, bundle tier and expert review flag before billing answers. LoadCheckoutReducer
 * later overwrites the tier ids with the ones billing returned.
 */
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Actions.CalculateCheckout;

public class LoadCheckoutRequestReducer : Reducer<CheckoutState, CalculateCheckoutActionRequest>
{
    public override CheckoutState Reduce(CheckoutState state, CalculateCheckoutActionRequest action)
    {
        return state with
        {
            LoadingValue = LoadingValue.Loading,
            IncludeExpertReview = action.IncludeExpertReview,
            CheckoutInfo = state.CheckoutInfo with
            {
                SelectedReportTierId = action.SelectedReportTierId,
                SelectedBundleReportTierId = action.SelectedBundleReportTierId
            }
        };
    }
}
