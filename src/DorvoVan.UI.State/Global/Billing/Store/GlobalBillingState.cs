/*
 * Immutable billing state holding discount codes by id, a loading flag per code and one overall
 * loading value.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using DorvoVan.UI.State.Features.Global.Billing.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Global.Billing.Store;

[SuppressMessage("Global", "IDE0060")]
public record GlobalBillingState : ILoadable<GlobalBillingState>
{
    public IImmutableDictionary<string, DiscountCode> DiscountCodes { get; init; } = ImmutableDictionary<string, DiscountCode>.Empty;
    /// <summary>
    /// A code is set to Loading when a status change starts and back to Loaded on success or
    /// failure.
    /// </summary>
    public IImmutableDictionary<string, LoadingValue> DiscountCodesLoading { get; init; } = ImmutableDictionary<string, LoadingValue>.Empty;

    /// <summary>
    /// Unloading drops all codes and flags.
    /// </summary>
    public GlobalBillingState Unload()
    {
        return Empty;
    }

    public LoadingValue LoadingValue { get; init; }

    /// <summary>
    /// Builds a new instance on each access.
    /// </summary>
    public static GlobalBillingState Empty => new()
    {
        LoadingValue = LoadingValue.Unloaded,
    };
}
