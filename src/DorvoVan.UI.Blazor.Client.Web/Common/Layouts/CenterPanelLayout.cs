/*
 * Centers a main landmark on a full-height tinted background, stacking a logo image above the
 * routed page's Body with vertical spacing between them.
 */
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Layouts;

public class CenterPanelLayout : LayoutComponentBase
{
    [Inject]
    public IAppConfig AppConfig { get; set; } = default!;

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        // min-h-screen lets the column grow past the viewport when the page is tall, unlike the
        // fixed h-svh used in the header layouts.
        __builder.AddAttribute(1, "class", "flex flex-col items-center justify-center w-screen min-h-screen bg-primary-100");
        __builder.OpenElement(2, "main");
        __builder.AddAttribute(3, "class", "space-y-6");
        __builder.AddAttribute(4, "role", "main");
        __builder.OpenElement(5, "img");
        __builder.AddAttribute(6, "class", "mx-auto w-56 object-contain");
        __builder.AddAttribute(7, "src", "/assets/common/logo.png");
        // The alt text is the configured display name followed by " Icon" and is read on every
        // render.
        __builder.AddAttribute(8, "alt", AppConfig.AppDisplayName + " Icon");
        __builder.CloseElement();
        __builder.AddMarkupContent(9, "\n\n        \n        ");
        __builder.AddContent(10, Body);
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
