/*
 * Draws the casualty-loss graphic as the platform badge followed by a drop icon and a flash-flood
 * icon, each preceded by a dot.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Renderers;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Graphics;

public class CasualtyLoss : ClassificationGraphic
{
    public CasualtyLoss(ClassificationArgs args, GraphicRenderer renderer) : base(args, renderer)
    {
    }

    public override void Draw()
    {
        _renderer
            .DrawIconText(PlatformName, PlatformIconUrl)
            .DrawDot().DrawIcon(IconType.Drop)
            .DrawDot().DrawIcon(IconType.FlashFlood);
    }
}
