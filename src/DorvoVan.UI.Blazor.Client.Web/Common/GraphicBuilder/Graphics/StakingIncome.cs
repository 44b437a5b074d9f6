/*
 * Draws a staking income classification on the base class renderer. It runs received asset icon
 * and name, Plus, Staking icon, Plus, then platform icon and name, with one dot between each item.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Renderers;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Graphics;

public class StakingIncome : ClassificationGraphic
{
    public StakingIncome(ClassificationArgs args, GraphicRenderer renderer) : base(args, renderer)
    {
    }

    public override void Draw()
    {
        _renderer
            .DrawIconText(ReceivedAssetName, ReceivedAssetLogo)
            .DrawDot()
            .DrawIcon(IconType.Plus)
            .DrawDot()
            .DrawIcon(IconType.Staking)
            .DrawDot()
            .DrawIcon(IconType.Plus)
            .DrawDot()
            .DrawIconText(PlatformName, PlatformIconUrl);
    }
}
