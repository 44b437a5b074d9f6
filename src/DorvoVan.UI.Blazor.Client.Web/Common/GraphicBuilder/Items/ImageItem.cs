/*
 * Emits one small round grey img element, the base circle that the other items use for logos.
 */
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Items;

public class ImageItem : IGraphicItem
{
    public string? IconUrl { get; init; }

    public int Draw(RenderTreeBuilder builder, int sequence)
    {   
        builder.OpenElement(sequence++, "img");
        builder.AddAttribute(sequence++, "class", "w-5 h-5 bg-gray-200 rounded-full");

        // Only null omits src; an empty string is still written.
        if (IconUrl != null) builder.AddAttribute(sequence++, "src", IconUrl);

        builder.CloseElement();

        return sequence;
    }
}
