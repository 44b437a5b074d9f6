/*
 * Draws the add-liquidity graphic by chaining calls on the shared renderer: the platform name and
 * icon, two dots, the sent logos stacked over a split-arrows icon over the received logos, two
 * more dots, and a line-chart icon.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Renderers;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Graphics;

public class AddLiquidity : ClassificationGraphic
{
    public AddLiquidity(ClassificationArgs args, GraphicRenderer renderer) : base(args, renderer)
    {
    }

    public override void Draw()
    {
        _renderer
            .DrawIconText(PlatformName, PlatformIconUrl)
            .DrawDot().DrawDot()
            .DrawStackedVerticalImageItem(SentAssetList, IconType.ArrowsApart, ReceivedAssetList)
            .DrawDot().DrawDot()
            .DrawIcon(IconType.LineChart);
    }
}
