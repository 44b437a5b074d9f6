/*
 * Renders the shared Icon component with the chosen icon type at the small size, taking three
 * sequence numbers and returning the next.
 */
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Items;

public class IconItem : IGraphicItem
{
    public IconType Type { get; init; }

    public int Draw(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenComponent<Icon>(sequence++);
        builder.AddAttribute(sequence++, nameof(Icon.Type), Type);
        // The size is fixed here; callers cannot choose another.
        builder.AddAttribute(sequence++, nameof(Icon.Size), Size.Small);
        builder.CloseComponent();

        return sequence;
    }
}
