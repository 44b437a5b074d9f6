/*
 * Tells the loading infrastructure how to load the CoinStats slice. The load action is a
 * sync-status request, there are no dependencies to wait for, and nothing is watched for changes.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.CoinStats.Actions.LoadCoinStatsSyncStatus;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.CoinStats.Store;

public class CoinStatsOnboardingStateDependencyHandler : IStateDependencyHandler<CoinStatsOnboardingState>
{
    public object CreateLoadStateAction()
    {
        return new LoadCoinStatsSyncStatusActionRequest();
    }
    
    public bool CheckDependencies() => true;

    /// <summary>
    /// Returns an empty group: the callback is never stored or invoked, and disposing the group
    /// releases nothing.
    /// </summary>
    public IDisposable Subscribe(Action callback)
    {
        List<IDisposable> listDisposables = new(0);

        return new DisposableGroup(listDisposables);
    }
}
