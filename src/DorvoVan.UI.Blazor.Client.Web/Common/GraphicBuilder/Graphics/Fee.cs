/*
 * Draws a fee classification: the platform icon and name, then a Fee icon and a Down icon, with
 * one dot between each, all chained on the base class renderer.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Renderers;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Graphics;

public class Fee : ClassificationGraphic
{
    public Fee(ClassificationArgs args, GraphicRenderer renderer) : base(args, renderer)
    {
    }

    public override void Draw()
    {
        _renderer
            .DrawIconText(PlatformName, PlatformIconUrl)
            .DrawDot()
            .DrawIcon(IconType.Fee)
            .DrawDot()
            .DrawIcon(IconType.Down);
    }
}
