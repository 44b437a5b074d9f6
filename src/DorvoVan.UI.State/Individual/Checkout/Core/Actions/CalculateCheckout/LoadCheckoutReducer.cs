/*
 * Applies a successful calculation to CheckoutState. It marks the state as loaded and replaces the
 * year, discount fields, line items, total, expert review flag, invoice id and payment intent
 * values with those carried by the action.
 */
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Actions.CalculateCheckout;

public class LoadCheckoutReducer : Reducer<CheckoutState, CalculateCheckoutAction>
{
    public override CheckoutState Reduce(CheckoutState state, CalculateCheckoutAction action)
    {
        return state with
        {
            LoadingValue = LoadingValue.Loaded,
            SelectedYear = action.SelectedYear,
            DiscountCode = action.DiscountCode,
            DiscountCodeApplied = action.DiscountCodeApplied,
            LineItems = action.LineItems,
            TotalAmountInCents = action.TotalAmountInCents,
            IncludeExpertReview = action.IncludeExpertReview,
            InvoiceId = action.InvoiceId,
            PaymentIntentId = action.PaymentIntentId,
            PaymentIntentSecret = action.PaymentIntentSecret,
            CheckoutInfo = state.CheckoutInfo with
            {
                SelectedReportTierId = action.SelectedReportTierId,
                SelectedBundleReportTierId = action.SelectedBundleReportTierId
            }
        };
    }
}
