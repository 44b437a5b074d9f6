/*
 * Draws an exchange classification by chaining calls on the renderer passed to the base class. The
 * chain runs platform, sent asset or assets, a trade icon, then received asset or assets, with
 * pairs of dots between them.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Renderers;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Graphics;

public class Exchange : ClassificationGraphic
{
    public Exchange(ClassificationArgs args, GraphicRenderer renderer) : base(args, renderer)
    {
    }

    public override void Draw()
    {
        // Each DrawIf flag is true only when its list's Count() is exactly 1. A null list makes
        // the ?. comparison false, as does a count of 0 or 3.
        _renderer
            .DrawIconText(PlatformName, PlatformIconUrl)
            .DrawDot()
            .DrawDot()
            .DrawIf(SentAssetList?.Count() == 1, r => r.DrawIconText(SentAssetName, SentAssetLogo),
                r => r.DrawStackedIcons(SentAssetList))
            .DrawDot()
            .DrawDot()
            .DrawIcon(IconType.FateTradeAlt)
            .DrawDot()
            .DrawDot()
            .DrawIf(ReceivedAssetList?.Count() == 1, r => r.DrawIconText(ReceivedAssetName, ReceivedAssetLogo),
                r => r.DrawStackedIcons(ReceivedAssetList));
    }
}
