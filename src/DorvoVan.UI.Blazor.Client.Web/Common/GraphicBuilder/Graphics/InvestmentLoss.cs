/*
 * Draws an investment loss classification on the base class renderer. It runs platform icon and
 * name, then a Plus icon and a LowerOutlierCircleWarning icon, with one dot between each item.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Renderers;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Graphics;

public class InvestmentLoss : ClassificationGraphic
{
    public InvestmentLoss(ClassificationArgs args, GraphicRenderer renderer) : base(args, renderer)
    {
    }

    public override void Draw()
    {
        _renderer
            .DrawIconText(PlatformName, PlatformIconUrl)
            .DrawDot()
            .DrawIcon(IconType.Plus)
            .DrawDot()
            .DrawIcon(IconType.LowerOutlierCircleWarning);
    }
}
