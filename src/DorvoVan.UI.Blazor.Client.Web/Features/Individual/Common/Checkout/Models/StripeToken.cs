/*
 * Init-only result holding a validity flag, an optional error message and a billing token id.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Models;

public record StripeToken
{
    public bool IsValid { get; init; }
    public string? ErrorMessage { get; init; }
    public string? BillingTokenId { get; init; }
}
