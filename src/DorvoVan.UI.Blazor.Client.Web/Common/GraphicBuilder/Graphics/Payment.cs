/*
 * Draws a payment classification on the base class renderer. Unlike the income graphics, it starts
 * with the platform and ends with the sent asset icon and name, with Plus, CoinUp and Plus
 * between, separated by single dots.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Renderers;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Graphics;

public class Payment : ClassificationGraphic
{
    public Payment(ClassificationArgs args, GraphicRenderer renderer) : base(args, renderer)
    {
    }

    public override void Draw()
    {
        _renderer
            .DrawIconText(PlatformName, PlatformIconUrl)
            .DrawDot()
            .DrawIcon(IconType.Plus)
            .DrawDot()
            .DrawIcon(IconType.CoinUp)
            .DrawDot()
            .DrawIcon(IconType.Plus)
            .DrawDot()
            .DrawIconText(SentAssetName, SentAssetLogo);
    }
}
