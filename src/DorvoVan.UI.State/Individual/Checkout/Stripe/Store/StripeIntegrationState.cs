/*
 * Holds the latest Stripe element validation and the loading status of payment submission.
 */
using DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Store;

public record StripeIntegrationState
{
    public StripeValidation? StripeValidationResult { get; init; }

    /// <summary>
    /// The property pattern fails on a null result, so this is false until a complete, non-empty,
    /// error-free validation arrives.
    /// </summary>
    public bool CardDetailsValid => this is { StripeValidationResult: { Complete: true, Empty: false, Error: null } };

    public LoadingValue SubmitPaymentLoadingValue { get; init; }
}
