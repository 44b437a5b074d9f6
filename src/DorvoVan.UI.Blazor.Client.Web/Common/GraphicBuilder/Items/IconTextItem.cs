/*
 * Renders a grey rounded pill holding an optional round image followed by the text in a span.
 */
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Items;

public class IconTextItem : IGraphicItem
{
    public string Text { get; init; }

    public string? IconUrl { get; init; }

    public int Draw(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenElement(sequence++, "div");
        builder.AddAttribute(sequence++, "class", "flex items-center py-1 px-2 space-x-2 rounded text-gray-950 text-base font-normal bg-gray-100");

        // A null, empty or whitespace-only URL skips the image entirely, so the pill shows the
        // text alone.
        if (!string.IsNullOrWhiteSpace(IconUrl))
            sequence += new ImageItem { IconUrl = IconUrl }.Draw(builder, sequence);

        builder.OpenElement(sequence++, "span");
        builder.AddContent(sequence++, Text);
        builder.CloseElement();

        builder.CloseElement();

        return sequence;
    }
}
