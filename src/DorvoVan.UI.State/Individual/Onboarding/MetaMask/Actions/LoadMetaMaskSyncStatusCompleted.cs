/*
 * Carries the partner sync results from a successful MetaMask sync-status load, with an empty list
 * when none are set.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.MetaMask.Actions;

using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Onboarding.Models;

public record LoadMetaMaskSyncStatusCompleted
{
    public IImmutableList<PartnerSyncResult> SyncResults { get; init; }
        = ImmutableList<PartnerSyncResult>.Empty;
}
