/*
 * On a failed CoinStats sync-status request, marks the state Loaded so the loading phase ends, and
 * leaves any sync results already stored unchanged.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.CoinStats.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.CoinStats.Actions.LoadCoinStatsSyncStatus;

public class LoadCoinStatsSyncStatusRequestFailedReducer : Reducer<CoinStatsOnboardingState, LoadCoinStatusSyncStatusRequestFailed>
{
    public override CoinStatsOnboardingState Reduce(CoinStatsOnboardingState state, LoadCoinStatusSyncStatusRequestFailed action)
    {
        return state with
        {
            LoadingValue = LoadingValue.Loaded,
        };
    }
}
