/*
 * Draws a liquidity removal on the base class renderer. It runs platform icon and name, a vertical
 * stack built from the received list, an OutlineHorizontalLeft icon and the sent list, then a
 * LockOpen icon, with pairs of dots between items.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Renderers;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Graphics;

public class RemoveLiquidity : ClassificationGraphic
{
    public RemoveLiquidity(ClassificationArgs args, GraphicRenderer renderer) : base(args, renderer)
    {
    }

    public override void Draw()
    {
        _renderer
            .DrawIconText(PlatformName, PlatformIconUrl)
            .DrawDot()
            .DrawDot()
            .DrawStackedVerticalImageItem(ReceivedAssetList, IconType.OutlineHorizontalLeft, SentAssetList)
            .DrawDot()
            .DrawDot()
            .DrawIcon(IconType.LockOpen);
    }
}
