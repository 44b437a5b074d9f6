/*
 * Reacts to a new CoinStats sync-status request by opening a loading phase while the effect
 * fetches data.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.CoinStats.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.CoinStats.Actions.LoadCoinStatsSyncStatus;

public class LoadCoinStatsSyncStatusRequestReducer : Reducer<CoinStatsOnboardingState, LoadCoinStatsSyncStatusActionRequest>
{
    public override CoinStatsOnboardingState Reduce(CoinStatsOnboardingState state, LoadCoinStatsSyncStatusActionRequest action)
    {
        // Data that is already Loaded switches to Reloading, and its old results stay in the
        // state; any other value, such as the initial one, becomes Loading.
        return state with
        {
            LoadingValue = state.LoadingValue == LoadingValue.Loaded ? LoadingValue.Reloading : LoadingValue.Loading,
        };
    }
}
