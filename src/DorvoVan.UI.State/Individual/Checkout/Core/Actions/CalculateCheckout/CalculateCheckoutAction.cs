/*
 * Carries a finished checkout calculation into the store. LoadCheckoutEffect fills it from the
 * billing response and the original request, and LoadCheckoutReducer copies every one of its
 * fields onto CheckoutState.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Models;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Actions.CalculateCheckout;

public record CalculateCheckoutAction
{
    public CalculateCheckoutAction()
    {
        // Starts as an empty set, so LineItems is never null when an initializer leaves it out.
        LineItems = [];
    }

    public int SelectedYear { get; init; }
    public int? TotalAmountInCents { get; init; }
    public string? DiscountCode { get; init; }
    public bool DiscountCodeApplied { get; init; }
    public bool IncludeExpertReview { get; init; }

    public ImmutableSortedSet<LineItem> LineItems { get; init; }
    /// <summary>
    /// Marked required, so every initializer must set the three payment identifiers; the effect
    /// takes them from the billing result.
    /// </summary>
    public required string InvoiceId { get; init; }
    public required string PaymentIntentId { get; init; }
    public required string PaymentIntentSecret { get; init; }
    public string? SelectedReportTierId { get; init; }
    public string? SelectedBundleReportTierId { get; init; }
}
