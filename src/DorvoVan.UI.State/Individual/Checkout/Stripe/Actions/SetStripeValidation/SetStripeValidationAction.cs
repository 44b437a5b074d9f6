/*
 * Carries a Stripe element validation snapshot in a Fluxor action and stores it in the Stripe
 * checkout state, where CardDetailsValid reads it.
 */
using DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Models;
using DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Actions.SetStripeValidation;

public record SetStripeValidationAction
{
    public StripeValidation StripeValidation { get; init; }
}

public class SetStripeValidationReducer : Reducer<StripeIntegrationState, SetStripeValidationAction>
{
    public override StripeIntegrationState Reduce(StripeIntegrationState state, SetStripeValidationAction action)
    {
        // The previous result is replaced wholesale, so an action with no StripeValidation set
        // leaves the stored result null.
        return state with
        {
            StripeValidationResult = action.StripeValidation,
        };
    }
}
