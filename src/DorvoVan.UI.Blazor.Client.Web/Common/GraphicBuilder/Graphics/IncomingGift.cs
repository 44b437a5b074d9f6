/*
 * Draws an incoming gift classification on the base class renderer. It runs received asset icon
 * and name, Plus, Gift icon, Plus, then platform icon and name, with one dot between each item.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Renderers;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Graphics;

public class IncomingGift : ClassificationGraphic
{
    public IncomingGift(ClassificationArgs args, GraphicRenderer renderer) : base(args, renderer)
    {
    }

    public override void Draw()
    {
        _renderer
            .DrawIconText(ReceivedAssetName, ReceivedAssetLogo)
            .DrawDot()
            .DrawIcon(IconType.Plus)
            .DrawDot()
            .DrawIcon(IconType.Gift)
            .DrawDot()
            .DrawIcon(IconType.Plus)
            .DrawDot()
            .DrawIconText(PlatformName, PlatformIconUrl);
    }
}
