/*
 * Exposes one parameter, the link text class, defaulting to "text-base".
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Components;

public partial class TrustpilotShowcase : ComponentBase
{
    [Parameter]
    public string TextLinkClass { get; set; } = "text-base";
}
