/*
 * Display data for one checkout preview item. The string properties have no initializers, and
 * Country is optional.
 */
using DorvoVan.Common;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Models;

public record CheckoutPreviewItem
{
    public string Title { get; set; } 
    public string Text { get; set; } 
    public string ImageURL { get; set; } 
    public string ImageAlternative { get; set; } 
    public Country? Country { get; set; }
}
