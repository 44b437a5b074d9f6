/*
 * Sets SubmitPaymentLoadingValue to Loading as soon as a CompletePaymentActionRequest is
 * dispatched, so the flag is set before the effect makes the billing-service call.
 */
using DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Actions.CompletePayment;

public class CompletePaymentRequestReducer : Reducer<StripeIntegrationState, CompletePaymentActionRequest>
{
    public override StripeIntegrationState Reduce(StripeIntegrationState state,
        CompletePaymentActionRequest action)
    {
        var destinationLoadingStatus = LoadingValue.Loading;

        return state with { SubmitPaymentLoadingValue = destinationLoadingStatus };
    }
}
