/*
 * Asks for checkout info for the given year to be loaded.
 */
namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Actions.LoadCheckoutInfo;

public record LoadCheckoutInfoActionRequest
{
    public int Year { get; init; }
}
