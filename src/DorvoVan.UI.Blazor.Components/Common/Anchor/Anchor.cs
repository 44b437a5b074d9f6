/*
 * Wraps child content in a link when a URL is given, and otherwise emits the content alone, so
 * callers can make an item clickable or not without an extra element.
 */
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Extensions;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Common.Anchor;

public class Anchor : CLComponentBase
{
    [Parameter]
    public string? Link { get; set; }

    [Parameter]
    public Target Target { get; set; } = Target.Self;
    
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        #pragma warning disable 1998
        // A null or empty Link produces no anchor element at all, so Target and the block class
        // have no effect in that case.
        if (string.IsNullOrEmpty(Link))
        {
            __builder.AddContent(0, ChildContent);
        }
        else
        {
            __builder.OpenElement(1, "a");
            __builder.AddAttribute(2, "href", Link);
            __builder.AddAttribute(3, "target", Target.ToDescriptionString());
            __builder.AddAttribute(4, "class", "block");
            __builder.AddContent(5, ChildContent);
            __builder.CloseElement();
        }
        #pragma warning restore 1998
    }
}
