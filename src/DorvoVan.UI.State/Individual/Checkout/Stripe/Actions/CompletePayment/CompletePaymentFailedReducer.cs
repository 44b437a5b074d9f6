/*
 * On CompletePaymentFailedAction, returns a copy of the Stripe integration state with
 * SubmitPaymentLoadingValue reset to Unloaded and every other field unchanged.
 */
using DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Actions.CompletePayment;

public class CompletePaymentFailedReducer : Reducer<StripeIntegrationState, CompletePaymentFailedAction>
{
    public override StripeIntegrationState Reduce(StripeIntegrationState state,
        CompletePaymentFailedAction action)
    {
        var loadingValue = LoadingValue.Unloaded;

        return state with
        {
            SubmitPaymentLoadingValue = loadingValue
        };
    }
}
