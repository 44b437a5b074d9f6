/*
 * Two reducers bracket the checkout info load: the request marks CheckoutInfo as Loading, and the
 * result action marks it Loaded and copies every loaded field in.
 */
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Actions.LoadCheckoutInfo;

public class LoadCheckoutInfoRequestReducer : Reducer<CheckoutState, LoadCheckoutInfoActionRequest>
{
    /// <summary>
    /// Only the loading flag changes here, so data from an earlier year stays in state until the
    /// result arrives.
    /// </summary>
    public override CheckoutState Reduce(CheckoutState state, LoadCheckoutInfoActionRequest action) =>
        state with
        {
            CheckoutInfo = state.CheckoutInfo with
            {
                LoadingValue = LoadingValue.Loading
            }
        };
}

public class LoadCheckoutInfoReducer : Reducer<CheckoutState, LoadCheckoutInfoAction>
{
    public override CheckoutState Reduce(CheckoutState state, LoadCheckoutInfoAction action) =>
        state with
        {
            CheckoutInfo = state.CheckoutInfo with
            {
                LoadingValue = LoadingValue.Loaded,
                TaxYear = action.TayYear,
                BillingPlanType = action.BillingPlanType,
                ReportTiers = action.ReportTiers,
                AddOns = action.AddOns,
                ReportBundleOffer = action.ReportBundleOffer
            }
        };
}
