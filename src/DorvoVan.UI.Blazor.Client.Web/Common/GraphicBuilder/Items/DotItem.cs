/*
 * Emits a single gray middle-dot character in a div, using three sequence numbers and returning
 * the next unused one.
 */
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Items;

public class DotItem : IGraphicItem
{
    public int Draw(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenElement(sequence++, "div");
        builder.AddAttribute(sequence++, "class", "text-gray-200");
        builder.AddMarkupContent(sequence++, "&#183;");
        builder.CloseElement();

        return sequence;
    }
}
