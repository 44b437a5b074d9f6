/*
 * Marks the MetaMask slice Loading when a sync-status request is dispatched. Unlike the CoinStats
 * request reducer, it never uses Reloading, even when data is already loaded.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.MetaMask.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.MetaMask.Actions;

public class LoadMetaMaskSyncStatusRequestReducer : Reducer<MetaMaskOnboardingState, LoadMetaMaskSyncStatusRequest>
{
    public override MetaMaskOnboardingState Reduce(MetaMaskOnboardingState state, LoadMetaMaskSyncStatusRequest action)
    {
        return state with { LoadingValue = LoadingValue.Loading };
    }
}
