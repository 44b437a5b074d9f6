/*
 * Applies a finished expert-review load to state, copying the payment details and enabled flag and
 * marking the state Loaded.
 */
using DorvoVan.UI.State.Features.Individual.Checkout.ExpertReview.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using System.Net.Http;

namespace DorvoVan.UI.State.Features.Individual.Checkout.ExpertReview.Actions.LoadExpertReviewCheckout;

public class LoadExpertReviewReducer : Reducer<ExpertReviewCheckoutState, LoadExpertReviewCheckoutAction>
{
    /// <summary>
    /// TotalAmountInCents and ExpertReviewPriceInCents both take the action's single total. A
    /// disabled result therefore replaces them, along with the payment fields, with the action's
    /// defaults.
    /// </summary>
    public override ExpertReviewCheckoutState Reduce(ExpertReviewCheckoutState state, LoadExpertReviewCheckoutAction action) => state with {
            PaymentIntentId = action.PaymentIntentId,
            PaymentIntentSecret = action.PaymentIntentSecret,
            InvoiceId = action.InvoiceId,
            LineItems = action.LineItems,
            TotalAmountInCents = action.TotalAmountInCents,
            ExpertReviewPriceInCents = action.TotalAmountInCents,
            ExpertReviewEnabled = action.Enabled,
            LoadingValue = LoadingValue.Loaded
        };
}
