/*
 * Asks to complete payment for an invoice and payment intent; callers await Result to learn of
 * success (true) or a handled API error (false).
 */
using System.Threading.Tasks;
using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Actions.CompletePayment;

public record CompletePaymentActionRequest : IActionResult<bool>
{
    public TaskCompletionSource<bool> Result { get; init; } = new();
    public required string InvoiceId { get; init; }
    public required string PaymentIntentId { get; init; }
}
