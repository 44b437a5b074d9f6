/*
 * Renders a full-viewport vertical flex column: a Header holding a brand icon link, then the
 * routed page's Body. The icon's alt text is built from the display name in the injected app
 * configuration.
 */
using DorvoVan.UI.Blazor.Components.Layout;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Layouts;

public class BasicLayout : LayoutComponentBase
{
    /// <summary>
    /// Resolved from the DI container before the first render. The default! initializer only quiets
    /// nullable warnings, and the render reads the property directly.
    /// </summary>
    [Inject]
    public IAppConfig AppConfig { get; set; } = default!;

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "flex flex-col w-screen h-svh");
        __builder.OpenComponent<Header>(2);
        __builder.AddAttribute(3, "ChildContent", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenElement(4, "a");
            __builder2.AddAttribute(5, "class", "pl-2 pr-4 md:pr-8 flex-shrink-0");
            __builder2.AddAttribute(6, "href", "/individual/import");
            __builder2.OpenElement(7, "img");
            __builder2.AddAttribute(8, "class", "w-8 h-8");
            __builder2.AddAttribute(9, "src", "/assets/common/brand-icon.svg");
            // With a display name of "Portal", the alt text reads "Portal Icon".
            __builder2.AddAttribute(10, "alt", AppConfig.AppDisplayName + " Icon");
            __builder2.CloseElement();
            __builder2.CloseElement();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(11, "\n\n    ");
        __builder.AddContent(12, Body);
        __builder.CloseElement();
    }
}
