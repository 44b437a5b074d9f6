/*
 * A routable page for the OAuth callback. It takes State and Code from the query string, sets the
 * page title, and renders a centered panel with a heading. Both values go on to OAuthImportPanel,
 * which drives the exchange and shows its outcome.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Layouts;
using DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Individual;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Authorize.Account;

[Route("/authorize/individual/account")]
[Layout(typeof(IndividualAuthLayout))]
public class OAuthImportAuthorization : ComponentBase
{
    [Inject]
    public required IRouting Routing { get; set; }

    /// <summary>
    /// Filled from the query string key that matches the property name. A missing key leaves it
    /// null, and further down the tree that dispatches the failure action.
    /// </summary>
    [Parameter]
    [SupplyParameterFromQuery]
    public string? State { get; set; }

    [Parameter]
    [SupplyParameterFromQuery]
    public string? Code { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        // The title is looked up with the same route template as the Route attribute, so the two
        // strings must change together.
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, Routing.TitleForRoute("/authorize/individual/account"))));
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\n\n");

        // LayoutView nests CenterPanelLayout inside the page's IndividualAuthLayout instead of
        // replacing it.
        builder.OpenComponent<LayoutView>(4);
        builder.AddComponentParameter(5, "Layout", typeof(CenterPanelLayout));
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenElement(7, "div");
            content.AddAttribute(8, "class", "w-96 md:w-104 p-8 bg-white rounded-lg shadow-lg");
            content.AddMarkupContent(9, "<div class=\"space-y-3\"><div class=\"px-8 text-center text-2xl font-semibold text-gray-950\">\n                Completing Authorization\n            </div></div>\n        ");
            content.OpenComponent<OAuthImportPanel>(10);
            content.AddComponentParameter(11, "State", State);
            content.AddComponentParameter(12, "Code", Code);
            content.CloseComponent();
            content.CloseElement();
        }));
        builder.CloseComponent();
    }
}
