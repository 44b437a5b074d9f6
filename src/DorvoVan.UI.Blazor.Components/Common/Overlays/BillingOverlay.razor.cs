/*
 * Renders a semi-transparent white layer that centers a lock icon in a gray circle above an
 * "Upgrade to Unlock" button, and renders nothing while Visible is false. Mouse-over on the
 * wrapper is routed to OnHover and the button's click to OnClick, the base overlay handlers. The
 * Width, Height and ButtonDisplayType parameters feed the wrapper classes and the button's style
 * and top margin.
 */
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Components.Common.Overlays;

/// <summary>
/// Lock icon and upgrade button drawn over a paid feature; hover and click are forwarded to the
/// base overlay handlers.
/// </summary>
public class BillingOverlay : Base.CLOverlayBase
{
    private const string WrapperCommonClass = "flex items-center inset-0 justify-center bg-white/60";

    [Parameter]
    public string Width { get; set; } = "w-min-content";

    [Parameter]
    public string Height { get; set; } = "h-min-content";

    [Parameter]
    public DisplayType ButtonDisplayType { get; set; } = DisplayType.Tertiary;

    /// <summary>
    /// Class, PositionClass and ZIndex come from the base, and a null value simply interpolates as
    /// empty text.
    /// </summary>
    private string WrapperClasses => $"{Class} {WrapperCommonClass} {PositionClass} {Width} {Height} {ZIndex}";

    private static string IconWrapperClass => "rounded-full flex items-center justify-center bg-gray-100 h-16 w-16";

    private static string IconClass => "h-7 w-7 text-gray-600";

    /// <summary>
    /// Tertiary gets a tighter top margin; every other display type falls back to the Primary
    /// spacing.
    /// </summary>
    private string ButtonClass => ButtonDisplayType switch
    {
        DisplayType.Primary => "mt-5",
        DisplayType.Tertiary => "mt-2",
        _ => "mt-5"
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Nothing is rendered while hidden, so the overlay takes no space and catches no events.
        if (!Visible)
        {
            return;
        }

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", WrapperClasses);
        // Mouseover bubbles, so hovering anywhere on the overlay, including the icon and the
        // button, reaches OnHover.
        builder.AddAttribute(2, "onmouseover", EventCallback.Factory.Create<MouseEventArgs>(this, OnHover));

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "flex flex-col items-center");

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", IconWrapperClass);

        builder.OpenComponent<Icon.Icon>(7);
        builder.AddComponentParameter(8, "Type", IconType.Lock);
        builder.AddComponentParameter(9, "Class", IconClass);
        builder.CloseComponent();

        builder.CloseElement();

        // Sequence numbers must stay fixed for each position so Blazor's diff matches frames
        // across renders, and skipping 10 has no effect.
        builder.OpenComponent<Button>(11);
        builder.AddComponentParameter(12, "DisplayType", (DisplayType?)ButtonDisplayType);
        builder.AddComponentParameter(13, "Size", (Size?)Size.Medium);
        builder.AddComponentParameter(14, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
        builder.AddComponentParameter(15, "Class", ButtonClass);
        // The button's content is built by its own builder, so sequence 17 belongs to that
        // fragment rather than to this method's sequence.
        builder.AddComponentParameter(16, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(17, "Upgrade to Unlock")));
        builder.CloseComponent();

        // Closes the column div, and the next call closes the outer wrapper.
        builder.CloseElement();

        builder.CloseElement();
    }
}
