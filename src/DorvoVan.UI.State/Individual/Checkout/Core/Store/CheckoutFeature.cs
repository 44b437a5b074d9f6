/*
 * Registers the checkout state with Fluxor under a fixed feature name, starting from
 * CheckoutState.Empty.
 */
using Fluxor;


namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Store;

public class CheckoutFeature : Feature<CheckoutState>
{
    public override string GetName() => "Individual - Checkout - Core";

    protected override CheckoutState GetInitialState() => CheckoutState.Empty;
}
