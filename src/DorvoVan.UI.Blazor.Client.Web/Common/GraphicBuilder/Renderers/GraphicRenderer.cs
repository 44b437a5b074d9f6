/*
 * Fluent builder that draws graphic items in order into one RenderTreeBuilder. Each Draw method
 * creates an item, hands it the builder and the current counter value, advances the counter by
 * one, and returns this renderer so that calls chain.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Items;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Renderers;

public class GraphicRenderer
{
    private RenderTreeBuilder Builder { get; }
    /// <summary>
    /// Starts at zero and is raised by one for each Draw call on this renderer.
    /// </summary>
    private int _sequence;

    public GraphicRenderer(RenderTreeBuilder builder)
    {
        Builder = builder;
    }

    public GraphicRenderer DrawDot()
    {
        new DotItem().Draw(Builder, _sequence++);
        return this;
    }

    public GraphicRenderer DrawIcon(IconType type)
    {
        new IconItem { Type = type }.Draw(Builder, _sequence++);
        return this;
    }

    public GraphicRenderer DrawIconText(string? text, string? iconUrl)
    {
        new IconTextItem { Text = text!, IconUrl = iconUrl }.Draw(Builder, _sequence++);
        return this;
    }

    public GraphicRenderer DrawImageItem(string? iconUrl)
    {
        new ImageItem { IconUrl = iconUrl }.Draw(Builder, _sequence++);
        return this;
    }

    public GraphicRenderer DrawVerticalImageItem(string? iconUrl, IconType middleIcon, IconType bottomIcon, bool reverseOrder = false)
    {
        new VerticalImageItem
        {
            IconUrl = iconUrl, MiddleIcon = middleIcon, BottomIcon = bottomIcon, ReverseOrder = reverseOrder
        }.Draw(Builder, _sequence++);

        return this;
    }

    public GraphicRenderer DrawStackedVerticalImageItem(IEnumerable<string>? topAssetList, IconType middleIcon, IEnumerable<string>? bottomAssetList)
    {
        new StackedVerticalImageItem
        {
            TopAssetList = topAssetList, MiddleIcon = middleIcon, BottomAssetList = bottomAssetList
        }.Draw(Builder, _sequence++);
        return this;
    }

    public GraphicRenderer DrawStackedIcons(IEnumerable<string>? assetList)
    {
        // A null list yields a null IconUrlList, so nothing is emitted, though the counter still
        // advances.
        new HorizontalOverlayImageItem { IconUrlList = assetList?.ToList() }.Draw(Builder, _sequence++);
        return this;
    }

    /// <summary>
    /// Runs one of the two callbacks with this renderer and returns its result, so a chain can
    /// branch and then continue; both callbacks are required.
    /// </summary>
    public GraphicRenderer DrawIf(bool condition, Func<GraphicRenderer, GraphicRenderer> truthyCallback, Func<GraphicRenderer, GraphicRenderer> falsyCallback)
        => condition ? truthyCallback(this) : falsyCallback(this);
}
