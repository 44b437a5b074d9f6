/*
 * Renders one NavMenuItem per entry in Items, in list order; every item uses the same sequence
 * number, so Blazor matches them to earlier renders by position.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Common.NavMenu;

public class NavMenu : ComponentBase
{
    [Parameter]
    public List<NavMenuItemModel> Items { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        foreach (var item in Items)
        {
            builder.OpenComponent<NavMenuItem>(0);
            builder.AddComponentParameter(1, "Item", item);
            builder.CloseComponent();
        }
    }
}
