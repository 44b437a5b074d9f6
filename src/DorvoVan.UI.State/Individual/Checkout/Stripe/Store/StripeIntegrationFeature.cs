/*
 * Registers the Stripe checkout state slice with Fluxor under a display name and starts it from a
 * default StripeIntegrationState.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Store;

public class StripeIntegrationFeature : Feature<StripeIntegrationState>
{
    public override string GetName()
    {
        return "Individual - Checkout - Stripe";
    }

    protected override StripeIntegrationState GetInitialState()
    {
        return new StripeIntegrationState();
    }
}
