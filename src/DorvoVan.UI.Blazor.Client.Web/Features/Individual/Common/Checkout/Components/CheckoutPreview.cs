/*
 * Holds the one preview item a checkout preview card renders; it defaults to null!, so the parent
 * must supply it.
 */
using Microsoft.AspNetCore.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Models;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Components;

public partial class CheckoutPreview : ComponentBase
{
    [Parameter]
    public CheckoutPreviewItem PreviewItem { get; set; } = null!;
}
