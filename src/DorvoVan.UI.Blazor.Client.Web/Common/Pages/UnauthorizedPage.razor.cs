/*
 * Serves the /unauthorized route inside CenterPanelLayout, setting the browser title from the
 * routing service and showing a fixed Access Denied heading above UnauthorizedPanel.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Layouts;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Pages;

[Route("/unauthorized")]
[Layout(typeof(CenterPanelLayout))]
public class UnauthorizedPage : ComponentBase
{
    [Inject]
    public IRouting Routing { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        // The path passed here repeats the Route attribute literal, so both must change together
        // for the title to follow the page.
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, Routing.TitleForRoute("/unauthorized"))));
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\n\n");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "w-96 md:w-104 p-8 bg-white rounded-lg shadow-lg");
        // Static heading emitted as raw markup, which Blazor inserts without escaping.
        builder.AddMarkupContent(6, "<div class=\"space-y-3\"><div class=\"px-8 text-center text-2xl font-semibold text-gray-950\">\n            Access Denied\n        </div></div>\n    ");
        builder.OpenComponent<UnauthorizedPanel>(7);
        builder.CloseComponent();
        builder.CloseElement();
    }
}
