/*
 * Sets SubmitPaymentLoadingValue to Loading on CompletePaymentStartAction, the same change the
 * request reducer makes, but without starting the completion call.
 */
using DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Actions.CompletePayment;

public class CompletePaymentStartReducer : Reducer<StripeIntegrationState, CompletePaymentStartAction>
{
    public override StripeIntegrationState Reduce(StripeIntegrationState state,
        CompletePaymentStartAction action)
    {
        var destinationLoadingStatus = LoadingValue.Loading;

        return state with { SubmitPaymentLoadingValue = destinationLoadingStatus };
    }
}
