/*
 * String constants naming the two checkout kinds: report and review.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Models;

public record CheckoutType
{
    public const string Report = "report";
    public const string Review = "review";
}
