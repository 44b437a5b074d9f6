using DorvoVan.UI.Blazor.Components.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Components.Layout;

/// <summary>
/// The bar along the top of a layout; the layout passes its logo, links and menus as ChildContent,
/// laid out in a row.
/// </summary>
public class Header : CLComponentBase
{
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    private string Classes => $"flex flex-row items-center flex-shrink-0 w-full h-16 px-4 bg-white border-b border-gray-200 {Class}";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "header");
        builder.AddAttribute(1, "class", Classes);
        builder.AddContent(2, ChildContent);
        builder.CloseElement();
    }
}
