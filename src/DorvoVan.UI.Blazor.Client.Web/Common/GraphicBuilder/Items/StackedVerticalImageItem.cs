/*
 * Lays out a centered column: the top logo row, a middle icon and the bottom logo row, with each
 * row drawn by the horizontal overlay item.
 */
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Items;

public class StackedVerticalImageItem : IGraphicItem
{
    public IEnumerable<string>? TopAssetList { get; init; }

    public IEnumerable<string>? BottomAssetList { get; init; }

    public IconType MiddleIcon { get; init; }

    public int Draw(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenElement(sequence++, "div");
        builder.AddAttribute(sequence++, "class", "flex flex-col justify-center space-y-3 items-center");

        // A null list becomes a null IconUrlList, so that row emits nothing while the middle icon
        // still renders.
        sequence += new HorizontalOverlayImageItem { IconUrlList = TopAssetList?.ToList() }.Draw(builder, sequence);

        sequence += new IconItem { Type = MiddleIcon }.Draw(builder, sequence);

        sequence += new HorizontalOverlayImageItem { IconUrlList = BottomAssetList?.ToList() }.Draw(builder, sequence);

        builder.CloseElement();
        return sequence;
    }
}
