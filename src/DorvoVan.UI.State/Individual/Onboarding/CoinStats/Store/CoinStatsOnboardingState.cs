/*
 * Holds the CoinStats onboarding slice: the current load phase plus the converted partner sync
 * results.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.CoinStats.Store;

public record CoinStatsOnboardingState : ILoadable<CoinStatsOnboardingState>
{
    public LoadingValue LoadingValue { get; init; }

    public IImmutableList<PartnerSyncResult> SyncResults { get; init; } = ImmutableList<PartnerSyncResult>.Empty;

    /// <summary>
    /// Unloading throws away both the results and the load phase by returning a fresh empty state.
    /// </summary>
    public CoinStatsOnboardingState Unload() => Empty;

    /// <summary>
    /// Builds a new instance on each access.
    /// </summary>
    public static CoinStatsOnboardingState Empty => new();
}
