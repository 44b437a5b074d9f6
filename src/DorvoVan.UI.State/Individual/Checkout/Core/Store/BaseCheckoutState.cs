/*
 * Holds the payment fields shared by checkout state records: total, payment intent id and secret,
 * invoice id, sorted line items and loading status. Derived records add their own fields on top.
 */
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Store;

public abstract record BaseCheckoutState {
    public int? TotalAmountInCents { get; init; }

    public string PaymentIntentId { get; init; }

    public string PaymentIntentSecret { get; init; }

    public string InvoiceId { get; init; }

    public ImmutableSortedSet<LineItem> LineItems { get; init; } = ImmutableSortedSet<LineItem>.Empty;

    public LoadingValue LoadingValue { get; init; }
}
