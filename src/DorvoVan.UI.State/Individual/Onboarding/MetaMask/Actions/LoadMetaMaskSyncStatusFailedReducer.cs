/*
 * On a failed MetaMask sync-status request, marks the state Loaded to end the loading phase, and
 * leaves the previously stored sync results unchanged.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.MetaMask.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.MetaMask.Actions;

public class LoadMetaMaskSyncStatusFailedReducer : Reducer<MetaMaskOnboardingState, LoadMetaMaskSyncStatusFailed>
{
    public override MetaMaskOnboardingState Reduce(MetaMaskOnboardingState state, LoadMetaMaskSyncStatusFailed action)
    {
        return state with { LoadingValue = LoadingValue.Loaded };
    }
}
