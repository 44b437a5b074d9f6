/*
 * Shows a centered `HorizontalLoader` inside a rounded, light gray box padded and spaced as a pane
 * row, with no parameters or state.
 */
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.PlatformAccountPane;

public class PlatformAccountTabLoader : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "flex flex-row items-center justify-center py-4.5 pl-2 my-2.5 pr-2.5 w-full rounded bg-gray-100/75");
        __builder.OpenComponent<HorizontalLoader>(2);
        __builder.CloseComponent();
        __builder.CloseElement();
    }
}
