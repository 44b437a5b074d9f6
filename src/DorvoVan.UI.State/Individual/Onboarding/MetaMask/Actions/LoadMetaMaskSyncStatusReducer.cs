/*
 * Stores a completed MetaMask sync-status load by replacing the sync results with the dispatched
 * ones and marking the state Loaded.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.MetaMask.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.MetaMask.Actions;

public class LoadMetaMaskSyncStatusReducer : Reducer<MetaMaskOnboardingState, LoadMetaMaskSyncStatusCompleted>
{
    public override MetaMaskOnboardingState Reduce(MetaMaskOnboardingState state, LoadMetaMaskSyncStatusCompleted action)
    {
        return state with
        {
            LoadingValue = LoadingValue.Loaded, SyncResults = action.SyncResults
        };
    }
}
