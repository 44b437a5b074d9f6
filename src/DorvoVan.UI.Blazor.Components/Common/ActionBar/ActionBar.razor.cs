/*
 * Floating bar item that renders its ActionBarItem's content inside one div styled with the base
 * class's common, transition and width classes.
 */
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Services.ActionBar;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Components.Common.ActionBar;

public class ActionBar : CLFloatingBarItemBase
{
    /// <summary>
    /// The explicit cast throws if Item holds a different FloatingBarItem type.
    /// </summary>
    private ActionBarItem? ActionBarItem => (ActionBarItem?)Item;

    private string Classes => $"{Class} {CommonClasses} {BaseClasses} {WidthClasses}";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", Classes);
        builder.AddContent(2, ActionBarItem?.Content);
        builder.CloseElement();
    }
}
