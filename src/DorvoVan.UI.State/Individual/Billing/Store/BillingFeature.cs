/*
 * Registers the billing state with Fluxor as "Individual - Billing", starting from
 * BillingState.Empty.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Billing.Store;

public class BillingFeature : Feature<BillingState>
{
    public override string GetName() => "Individual - Billing";

    protected override BillingState GetInitialState() => BillingState.Empty;
}
