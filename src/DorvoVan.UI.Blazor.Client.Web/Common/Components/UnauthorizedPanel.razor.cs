/*
 * Hand-written render tree for a panel that tells the user their session may have expired or they
 * lack access, shown above two full-width large buttons. Login sends the user to sign-in through
 * the NavigationManager Login extension. The secondary button dispatches NavigateToHomepageAction
 * to the Fluxor store rather than navigating directly.
 */
using Fluxor;
namespace DorvoVan.UI.Blazor.Client.Web.Common.Components;

using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Security.Extensions;
using DorvoVan.UI.State.Features.User.Core.Actions;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.State.Features.User.Core.Actions.NavigateToHomepage;

public class UnauthorizedPanel : ComponentBase
{
    [Inject]
    private IDispatcher Dispatcher { get; set; } = default!;

    [Inject]
    private NavigationManager Navigator { get; set; } = null!;


    private void Login() => Navigator.Login(true);

    private void GoToApp() => Dispatcher.Dispatch(new NavigateToHomepageAction());

    /// <summary>
    /// Sequence numbers are fixed literals so the renderer can match frames between renders. The
    /// three divs opened here close in reverse order at the end.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mt-6");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "flex flex-col space-y-5");
        builder.AddMarkupContent(4, "<p class=\"text-base font-medium text-gray-800\">\n            Your session may have expired or you are not authorized to view this page.\n        </p>\n        ");
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "flex justify-between space-x-2");

        builder.OpenComponent<Button>(7);
        builder.AddComponentParameter(8, "DisplayType", (DisplayType?)DisplayType.Primary);
        builder.AddComponentParameter(9, "Size", (Size?)Size.Large);
        builder.AddComponentParameter(10, "FullWidth", true);
        // Creating the callback with this as receiver makes Blazor re-render the panel after the
        // click handler runs.
        builder.AddComponentParameter(11, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Login));
        // The ChildContent fragment runs on its own builder, so its sequence 13 is separate from
        // the outer numbering.
        builder.AddAttribute(12, "ChildContent", (RenderFragment)(content => content.AddContent(13, "Login")));
        builder.CloseComponent();

        builder.AddMarkupContent(14, "\n            ");

        builder.OpenComponent<Button>(15);
        builder.AddComponentParameter(16, "DisplayType", (DisplayType?)DisplayType.Secondary);
        builder.AddComponentParameter(17, "Size", (Size?)Size.Large);
        builder.AddComponentParameter(18, "FullWidth", true);
        builder.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, GoToApp));
        builder.AddAttribute(20, "ChildContent", (RenderFragment)(content => content.AddContent(21, "Return to homepage")));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
