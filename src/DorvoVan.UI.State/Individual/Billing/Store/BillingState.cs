/*
 * Immutable Fluxor billing state holding the purchase list, tier progress keyed by year, and a
 * loading marker.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Billing.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Billing.Store;

public record BillingState : ILoadable<BillingState>
{
    public BillingState()
    {
        Purchases = [];
        BillingTierProgressByYear = ImmutableDictionary<int, BillingTierProgress>.Empty;
    }

    /// <summary>
    /// new() runs the constructor first, so the year dictionary is empty here as well.
    /// </summary>
    public static BillingState Empty => new()
    {
        Purchases = [],
        LoadingValue = LoadingValue.Unloaded
    };

    public ImmutableList<Purchase> Purchases { get; init; }

    public IImmutableDictionary<int, BillingTierProgress> BillingTierProgressByYear { get; init; }

    public LoadingValue LoadingValue { get; init; }

    /// <summary>
    /// Unloading discards all purchases and tier progress by returning a fresh Empty.
    /// </summary>
    public BillingState Unload() => Empty;
}
