using Fluxor;

namespace DorvoVan.UI.State.Features.Global.Billing.Store;

/// <summary>
/// Encapsulates State/State Management teachings into a feature for the portion of state: billing.
/// </summary>
public class BillingFeature : Feature<GlobalBillingState>
{
    /// <inheritdoc />
    public override string GetName() => "Global - Billing";

    /// <inheritdoc />
    protected override GlobalBillingState GetInitialState() => GlobalBillingState.Empty;
}
