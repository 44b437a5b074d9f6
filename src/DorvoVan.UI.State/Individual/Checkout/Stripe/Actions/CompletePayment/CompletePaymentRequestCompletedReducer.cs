/*
 * Marks payment submission as Loaded when the completion request finishes; the effect dispatches
 * this on success and on handled errors alike, so Loaded does not mean the payment succeeded.
 */
using DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Actions.CompletePayment;

public class CompletePaymentRequestCompletedReducer : Reducer<StripeIntegrationState, CompletePaymentRequestCompletedAction>
{
    public override StripeIntegrationState Reduce(StripeIntegrationState state,
        CompletePaymentRequestCompletedAction action)
    {
        var destinationLoadingStatus = LoadingValue.Loaded;

        return state with { SubmitPaymentLoadingValue = destinationLoadingStatus };
    }
}
