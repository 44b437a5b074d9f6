/*
 * Wraps Menu with a vertical-dots trigger and passes ChildContent through as the menu's items. A
 * component reference captured during render stores the Menu instance in _menu, and the trigger's
 * click is bound to that instance's ToggleExpand. The trigger therefore depends on _menu having
 * been captured by the time the expander fragment renders.
 */
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Common.Enums;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Invitations.Components;

public class InvitationMenu : ComponentBase
{
    [Parameter]
    public RenderFragment ChildContent { get; set; }

    /// <summary>
    /// Written by the reference capture in BuildRenderTree and read by RenderExpander to reach
    /// ToggleExpand.
    /// </summary>
    private Menu _menu;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Menu>(0);
        // The trigger renders the same whether the menu reports itself expanded or not.
        builder.AddAttribute(1, "Expander", (RenderFragment<bool>)(expanded => RenderExpander));
        builder.AddAttribute(8, "Items", (RenderFragment)(items => items.AddContent(9, ChildContent)));
        builder.AddComponentReferenceCapture(10, menu => _menu = (Menu)menu);
        builder.CloseComponent();
    }

    private void RenderExpander(RenderTreeBuilder builder)
    {
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "flex text-gray-700 hover:text-gray-950 outline-none cursor-pointer");
        // The method group binds to whichever _menu instance exists when this fragment renders; it
        // is not looked up again on each click.
        builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _menu.ToggleExpand));
        builder.OpenComponent<Icon>(5);
        builder.AddComponentParameter(6, "Type", IconType.DotsVertical);
        builder.AddComponentParameter(7, "Class", "w-6 h-6");
        builder.CloseComponent();
        builder.CloseElement();
    }
}
