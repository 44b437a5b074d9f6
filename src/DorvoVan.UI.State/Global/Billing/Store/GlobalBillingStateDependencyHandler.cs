/*
 * Declares that billing state has no dependencies and is loaded by dispatching
 * LoadDiscountCodesActionRequest.
 */
using DorvoVan.UI.State.Features.Global.Billing.Actions.LoadDiscountCodes;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Global.Billing.Store;

/// <summary>
/// Handles the dependencies for GlobalBillingState
/// </summary>
public class GlobalBillingStateDependencyHandler : IStateDependencyHandler<GlobalBillingState>
{
    /// <inheritdoc />
    public object CreateLoadStateAction() => new LoadDiscountCodesActionRequest();

    /// <inheritdoc />
    public bool CheckDependencies()
    {
        // Always reports the dependencies as met.
        return true;
    }

    /// <inheritdoc />
    public IDisposable Subscribe(Action callback)
    {
        // Returns an empty group, so this subscription never calls the callback.
        return new DisposableGroup(new List<IDisposable>(0));
    }
}
