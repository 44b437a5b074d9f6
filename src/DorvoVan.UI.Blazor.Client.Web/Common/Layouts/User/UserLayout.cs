/*
 * Places user pages inside CenterPanelLayout through LayoutView, while the Layout attribute puts
 * UserAuthLayout outside it. The nesting is therefore auth gate, this layout, centered panel, then
 * the page.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Layouts.User;

[Layout(typeof(UserAuthLayout))]
public class UserLayout : LayoutComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<LayoutView>(0);
        __builder.AddComponentParameter(1, "Layout", (object?)typeof(CenterPanelLayout));
        __builder.AddAttribute(2, "ChildContent", (RenderFragment)(__builder2 =>
        {
            __builder2.AddContent(3, Body);
        }));
        __builder.CloseComponent();
    }
}
