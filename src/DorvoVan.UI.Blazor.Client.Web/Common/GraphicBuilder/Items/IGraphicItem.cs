using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Items;

/// <summary>
/// Items share one builder, so each returns the sequence number its caller continues from,
/// unchanged if nothing was drawn.
/// </summary>
public interface IGraphicItem
{
    // render the UI element
    // return next sequence number to use (if any elements were added)
    // so that components that render multiple IGraphicItems can pick up at the next sequence number if any items were rendered
    public int Draw(RenderTreeBuilder builder, int sequence);
}
