/*
 * Draws the donation graphic: the platform badge, then dot-separated drop, hole and drop icons,
 * ending with the logo of only the first sent asset, or an empty image when there is none.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Renderers;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Graphics;

public class Donation : ClassificationGraphic
{
    public Donation(ClassificationArgs args, GraphicRenderer renderer) : base(args, renderer)
    {
    }

    public override void Draw()
    {
        _renderer
            .DrawIconText(PlatformName, PlatformIconUrl)
            .DrawDot().DrawIcon(IconType.Drop)
            .DrawDot().DrawIcon(IconType.Hole)
            .DrawDot().DrawIcon(IconType.Drop)
            .DrawDot().DrawImageItem(SentAssetLogo);
    }
}
