/*
 * Carries loaded expert-review checkout data as an action payload: an optional total in cents,
 * line items kept sorted, an enabled flag, and the invoice and payment-intent identifiers.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Models;

namespace DorvoVan.UI.State.Features.Individual.Checkout.ExpertReview.Actions.LoadExpertReviewCheckout;

public record LoadExpertReviewCheckoutAction
{
    public int? TotalAmountInCents { get; init; }

    public ImmutableSortedSet<LineItem> LineItems { get; init; } =
        ImmutableSortedSet<LineItem>.Empty;

    public bool Enabled { get; init; }
    public string InvoiceId { get; init; }
    public string PaymentIntentId { get; init; }
    public string PaymentIntentSecret { get; init; }
}
