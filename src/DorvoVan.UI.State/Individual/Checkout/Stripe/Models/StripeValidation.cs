/*
 * Describes one Stripe element's validation report: optional error details, completeness and
 * emptiness flags, card brand, element type and the raw value.
 */
namespace DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Models;

public record StripeValidation
{
    public ValidationError? Error { get; init; }

    public bool Complete { get; init; }

    public string? Brand { get; init; }

    public string ElementType { get; init; }

    public bool Empty { get; init; }

    public object Value { get; init; }

    public record ValidationError(string Message, string Code, string Type);
}
