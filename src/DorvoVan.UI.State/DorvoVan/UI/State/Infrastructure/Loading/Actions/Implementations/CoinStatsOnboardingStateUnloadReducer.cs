/*
 * Gives CoinStatsOnboardingState an unload reducer taken whole from the generic UnloadStateReducer
 * base.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.CoinStats.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions.Implementations;

public class CoinStatsOnboardingStateUnloadReducer : UnloadStateReducer<CoinStatsOnboardingState>
{
}
