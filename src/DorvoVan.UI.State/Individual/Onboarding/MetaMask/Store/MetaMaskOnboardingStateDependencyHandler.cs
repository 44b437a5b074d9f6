/*
 * Tells the loading infrastructure how to load MetaMask onboarding state. It yields a sync-status
 * request action, reports its dependencies as met, and watches nothing.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.MetaMask.Store;

using DorvoVan.UI.State.Features.Individual.Onboarding.MetaMask.Actions;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

public class MetaMaskOnboardingStateDependencyHandler : IStateDependencyHandler<MetaMaskOnboardingState>
{
    public MetaMaskOnboardingStateDependencyHandler()
    {
    }

    public object? CreateLoadStateAction() => new LoadMetaMaskSyncStatusRequest();

    public bool CheckDependencies() => true;

    /// <summary>
    /// The returned group holds no subscriptions, and the callback is never stored or invoked.
    /// </summary>
    public IDisposable Subscribe(Action callback) => new DisposableGroup(new List<IDisposable>());
}
