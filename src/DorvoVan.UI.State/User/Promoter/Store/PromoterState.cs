/*
 * Immutable Fluxor state for the promoter, holding the loaded promoter, its payouts, a
 * referral-email success flag and a separate loading status for each kind of request. Reducers
 * produce new copies of it with `with` rather than changing it.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.User.Promoter.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.User.Promoter.Store;

public record PromoterState : ILoadable<PromoterState>
{
    public const int DefaultCampaignId = 1685;

    public Models.Promoter? Promoter { get; init; }

    public bool SendReferralEmailSucceeded { get; init; }

    public ImmutableList<Payout> Payouts { get; init; } = ImmutableList<Payout>.Empty;

    public LoadingValue UpdateLoadingValue { get; init; } = LoadingValue.Unloaded;

    public LoadingValue LoadingValue { get; init; } = LoadingValue.Unloaded;

    public LoadingValue PayoutLoadingValue { get; init; } = LoadingValue.Unloaded;

    public LoadingValue SendReferralEmailLoadingValue { get; init; } = LoadingValue.Unloaded;

    /// <summary>
    /// Unloading discards everything by returning a fresh Empty state instead of copying this one.
    /// </summary>
    public PromoterState Unload() => Empty;

    public static PromoterState Empty => new()
    {
        Promoter = null,
        LoadingValue = LoadingValue.Unloaded,
    };
}
