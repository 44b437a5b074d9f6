/*
 * Draws a hard fork classification as a symmetric chain on the base class renderer. It runs
 * received asset icon and name, Plus, HardFork icon, Plus, then platform icon and name, with one
 * dot between each item.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Renderers;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Graphics;

public class HardFork : ClassificationGraphic
{
    public HardFork(ClassificationArgs args, GraphicRenderer renderer) : base(args, renderer)
    {
    }

    public override void Draw()
    {
        _renderer
            .DrawIconText(ReceivedAssetName, ReceivedAssetLogo)
            .DrawDot()
            .DrawIcon(IconType.Plus)
            .DrawDot()
            .DrawIcon(IconType.HardFork)
            .DrawDot()
            .DrawIcon(IconType.Plus)
            .DrawDot()
            .DrawIconText(PlatformName, PlatformIconUrl);
    }
}
