/*
 * Defines the three messages of the CoinStats sync-status load: the request, the completed result
 * carrying the converted sync results, and the failure signal.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.CoinStats.Store;
using DorvoVan.UI.State.Features.Individual.Onboarding.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.CoinStats.Actions.LoadCoinStatsSyncStatus;

public record LoadCoinStatsSyncStatusAction
{
    /// <summary>
    /// Defaults to an empty list when the initializer leaves it unset.
    /// </summary>
    public IImmutableList<PartnerSyncResult> SyncResults { get; init; } = ImmutableList<PartnerSyncResult>.Empty;
}

public record LoadCoinStatsSyncStatusActionRequest : ILoadAction<CoinStatsOnboardingState>;

public record LoadCoinStatusSyncStatusRequestFailed;
