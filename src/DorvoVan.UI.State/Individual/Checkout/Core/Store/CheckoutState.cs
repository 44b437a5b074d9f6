/*
 * Checkout state for reports of one selected year. It adds a discount code, an expert-review flag
 * and checkout info to the shared payment fields, and can be reset through ILoadable.
 */
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Store;

public record CheckoutState : BaseCheckoutState, ILoadable<CheckoutState>
{
    /// <summary>
    /// The selected year for which we are checking out reports
    /// </summary>
    public int SelectedYear { get; init; }

    public string DiscountCode { get; init; }

    public bool DiscountCodeApplied { get; init; }

    public bool IncludeExpertReview { get; init; }

    public CheckoutInfo CheckoutInfo { get; init; } = new CheckoutInfo();

    /// <summary>
    /// Unloading discards every field by returning a fresh Empty state.
    /// </summary>
    public CheckoutState Unload() => Empty;

    /// <summary>
    /// A new instance is built on each access, so callers never share one CheckoutInfo object;
    /// LoadingValue starts as Unloaded.
    /// </summary>
    public static CheckoutState Empty => new CheckoutState
    {
        SelectedYear = 0,
        IncludeExpertReview = false,
        DiscountCode = null,
        TotalAmountInCents = null,
        DiscountCodeApplied = false,
        LineItems = ImmutableSortedSet<LineItem>.Empty,
        LoadingValue = LoadingValue.Unloaded,
        CheckoutInfo = new CheckoutInfo()
    };
}
