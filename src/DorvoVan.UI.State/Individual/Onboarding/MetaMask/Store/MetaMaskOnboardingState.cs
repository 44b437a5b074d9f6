/*
 * Holds the MetaMask onboarding store state: the loading status and the partner sync results.
 * These default to unloaded and an empty list.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.MetaMask.Store;

using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Onboarding.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

public record MetaMaskOnboardingState : ILoadable<MetaMaskOnboardingState>
{
    public LoadingValue LoadingValue { get; init; } = LoadingValue.Unloaded;
    public IImmutableList<PartnerSyncResult> SyncResults { get; init; }
        = ImmutableList<PartnerSyncResult>.Empty;

    /// <summary>
    /// Unloading discards the results and loading status by returning a fresh default record.
    /// </summary>
    public MetaMaskOnboardingState Unload() => Empty;

    /// <summary>
    /// Builds a new default instance on every access.
    /// </summary>
    public static MetaMaskOnboardingState Empty => new();
}
