/*
 * Form model for checkout holding an optional discount code, which is null when none is entered.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Models;

public class CheckoutFormModel
{
    public string? DiscountCode { get; set; }
}
