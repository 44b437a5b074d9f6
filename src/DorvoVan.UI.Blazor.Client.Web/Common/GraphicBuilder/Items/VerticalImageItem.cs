/*
 * Lays out a centered column of one round image, a middle icon and a bottom icon, optionally
 * displayed in reverse order.
 */
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Items;

public class VerticalImageItem : IGraphicItem
{
    public string? IconUrl { get; init; }

    public IconType MiddleIcon { get; init; }

    public IconType BottomIcon { get; init; }

    public bool ReverseOrder { get; init; }

    /// <summary>
    /// Reversing uses flex-col-reverse so the bottom icon shows on top; space-y-reverse keeps the
    /// vertical gaps between items when the order is flipped.
    /// </summary>
    private string OrderClass => ReverseOrder ? "flex-col-reverse space-y-reverse" : "flex-col";

    public int Draw(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenElement(sequence++, "div");
        builder.AddAttribute(sequence++, "class", $"flex {OrderClass} justify-center space-y-3 items-center");

        sequence += new ImageItem { IconUrl = IconUrl }.Draw(builder, sequence);

        sequence += new IconItem { Type = MiddleIcon }.Draw(builder, sequence);

        sequence += new IconItem { Type = BottomIcon }.Draw(builder, sequence);

        builder.CloseElement();
        return sequence;
    }
}
