/*
 * Draws the airdrop graphic: the first received asset's name and logo, then dot-separated drop,
 * waving-hand and drop icons, ending with the platform badge, which reads "Manual" when no
 * platform is set.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Renderers;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Graphics;

public class Airdrop : ClassificationGraphic
{
    public Airdrop(ClassificationArgs args, GraphicRenderer renderer) : base(args, renderer)
    {
    }

    public override void Draw()
    {
        _renderer
            .DrawIconText(ReceivedAssetName, ReceivedAssetLogo)
            .DrawDot().DrawIcon(IconType.Drop)
            .DrawDot().DrawIcon(IconType.WavingHand)
            .DrawDot().DrawIcon(IconType.Drop)
            .DrawDot().DrawIconText(PlatformName, PlatformIconUrl);
    }
}
