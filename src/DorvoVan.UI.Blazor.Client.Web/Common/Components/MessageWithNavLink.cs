/*
 * A top-bar fragment that shows the Message text beside a clickable "Return To Dashboard" label
 * with a forward icon. Clicking dispatches NavigateToHomepageAction through the Fluxor dispatcher
 * instead of navigating directly. Where the user ends up is therefore decided by whatever handles
 * that action.
 */
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.TopBar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.User.Core.Actions.NavigateToHomepage;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Components;

public class MessageWithNavLink : ComponentBase, ITopBarFragment
{
    [Inject]
    private IDispatcher Dispatcher { get; set; } = null!;

    [Parameter]
    public string Message { get; set; } = null!;

    /// <summary>
    /// Dispatches a new action on each click and does not navigate itself.
    /// </summary>
    private void GoToApp() => Dispatcher.Dispatch(new NavigateToHomepageAction());

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "mx-auto flex items-center justify-center text-lg h-10");
        __builder.OpenElement(2, "div");
        __builder.AddAttribute(3, "class", "mr-2");
        __builder.AddContent(4, Message);
        __builder.CloseElement();
        __builder.AddMarkupContent(5, "\n    ");
        __builder.OpenElement(6, "div");
        __builder.AddAttribute(7, "class", "w-auto flex flex-row items-center justify-center underline cursor-pointer");
        // The click handler is attached to a div rather than a link, so the label has no href to
        // follow.
        __builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, GoToApp));
        __builder.AddMarkupContent(9, "<span>Return To Dashboard</span>\n        ");
        __builder.OpenComponent<Icon>(10);
        __builder.AddComponentParameter(11, "Type", IconType.Forward);
        __builder.AddComponentParameter(12, "Size", Size.Medium);
        __builder.AddComponentParameter(13, "Class", "pl-1");
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
