/*
 * Stores a completed CoinStats sync-status load. It replaces the previous results wholesale with
 * the dispatched list and marks the state Loaded, which also ends a Reloading phase.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.CoinStats.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.CoinStats.Actions.LoadCoinStatsSyncStatus;

public class LoadCoinStatsSyncStatusReducer : Reducer<CoinStatsOnboardingState, LoadCoinStatsSyncStatusAction>
{
    public override CoinStatsOnboardingState Reduce(CoinStatsOnboardingState state, LoadCoinStatsSyncStatusAction action)
    {
        return state with
        {
            LoadingValue = LoadingValue.Loaded,
            SyncResults = action.SyncResults
        };
    }
}
