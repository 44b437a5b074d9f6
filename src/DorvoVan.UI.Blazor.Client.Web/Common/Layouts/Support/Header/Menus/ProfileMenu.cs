/*
 * Builds an account dropdown from the shared Menu component. An Avatar showing initials taken from
 * the user's email toggles the menu, a non-clickable header item shows that email, two link items
 * point to external pages, and a footer item logs out. The email comes from the injected identity
 * resolver applied to the claims of the UserState parameter, so the avatar and header both follow
 * whatever state the parent passes. Logout goes through a NavigationManager extension that
 * receives the host authentication state provider.
 */
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Common.Profile;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Extensions;
using DorvoVan.UI.Infrastructure.Security.Providers;
using DorvoVan.UI.State.Features.User.Core.Store;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Support.Header.Menus;

public class ProfileMenu : ComponentBase
{
    /// <summary>
    /// Filled by the reference capture at the end of BuildRenderTree so the avatar's click can
    /// reach the Menu's ToggleExpand.
    /// </summary>
    private DorvoVan.UI.Blazor.Components.Common.Menu.Menu _menu = default!;
    /// <summary>
    /// Targets of the two link items. As plain field initializers, every instance starts with the
    /// same fixed values.
    /// </summary>
    private string _supportHelpUrl = "https://wiki.example/customer-success";
    private string _nomicsUrl = "https://nomics.com/";

    // CSS class constants
    private const string MenuHeaderWrapperClass = "py-2.5 border-b cursor-default";
    private const string MenuHeaderClass = "flex flex-col w-full";
    private const string MenuHeaderNameClass = "font-medium space-x-1";
    private const string MenuHeaderEmailClass = "text-gray-800 truncate text-ellipsis";
    private const string MenuFooterClass = "py-2.5 font-medium border-t";

    [Inject]
    public NavigationManager Navigator { get; set; } = default!;

    [Inject]
    public IHostAuthenticationStateProvider AuthenticationStateProvider { get; set; } = default!;

    [Inject]
    public IUserIdentityResolver IdentityResolver { get; set; } = default!;

    /// <summary>
    /// Optional. When it is null, the claims handed to the identity resolver are null too, and
    /// whatever GetEmail returns for null is displayed.
    /// </summary>
    [Parameter]
    public UserState? UserStateValue { get; set; }

    /// <summary>
    /// Computed on each read: the resolved email is passed to GetInitials with a single space as
    /// its argument, and the result feeds the Avatar.
    /// </summary>
    private string? _initials => IdentityResolver.GetEmail(UserStateValue?.Claims).GetInitials(" ");

    /// <summary>
    /// Returns the extension's task so the EventCallback awaits it before re-rendering this
    /// component.
    /// </summary>
    private Task Logout() => Navigator.Logout(AuthenticationStateProvider);

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Menu.Menu>(0);
        // Menu supplies a bool to the Expander fragment, but this fragment ignores it, so the
        // avatar looks the same in either state.
        __builder.AddAttribute(1, "Expander", (RenderFragment<bool>)((bool context) => (RenderTreeBuilder __builder2) =>
        {
            __builder2.OpenComponent<Avatar>(2);
            __builder2.AddComponentParameter(3, "Initials", (object?)_initials);
            // The ToggleExpand method group is bound to _menu when this fragment runs during
            // Menu's render, not while this method builds the outer tree.
            __builder2.AddComponentParameter(4, "OnClick", (object?)EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, _menu.ToggleExpand));
            __builder2.CloseComponent();
        }));
        __builder.AddAttribute(5, "Header", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<MenuItem>(6);
            __builder2.AddComponentParameter(7, "Class", (object?)MenuHeaderWrapperClass);
            __builder2.AddComponentParameter(8, "Clickable", (object?)false);
            __builder2.AddAttribute(9, "ChildContent", (RenderFragment)(__builder3 =>
            {
                __builder3.OpenElement(10, "div");
                __builder3.AddAttribute(11, "class", MenuHeaderClass);
                __builder3.OpenElement(12, "div");
                __builder3.AddAttribute(13, "class", MenuHeaderNameClass);
                // With no user state the claims are passed as null, as for the initials.
                __builder3.AddContent(14, IdentityResolver.GetEmail(UserStateValue?.Claims));
                __builder3.CloseElement();
                __builder3.CloseElement();
            }));
            __builder2.CloseComponent();
        }));
        __builder.AddAttribute(15, "Items", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<MenuItem>(16);
            // The icon is cast to a nullable IconType to match the MenuItem parameter's type.
            __builder2.AddComponentParameter(17, "Icon", (object?)((IconType?)DorvoVan.UI.Common.Enums.IconType.Discord));
            __builder2.AddComponentParameter(18, "Link", (object?)_supportHelpUrl);
            __builder2.AddAttribute(19, "ChildContent", (RenderFragment)(__builder3 =>
            {
                __builder3.AddContent(20, "Notion");
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(21, "\n        ");
            __builder2.OpenComponent<MenuItem>(22);
            __builder2.AddComponentParameter(23, "Icon", (object?)((IconType?)DorvoVan.UI.Common.Enums.IconType.Coin));
            __builder2.AddComponentParameter(24, "Link", (object?)_nomicsUrl);
            __builder2.AddAttribute(25, "ChildContent", (RenderFragment)(__builder3 =>
            {
                __builder3.AddContent(26, "Nomics");
            }));
            __builder2.CloseComponent();
        }));
        __builder.AddAttribute(27, "Footer", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<MenuItem>(28);
            __builder2.AddComponentParameter(29, "Class", (object?)MenuFooterClass);
            // Clicking the footer item runs Logout through an EventCallback bound to this
            // component.
            __builder2.AddComponentParameter(30, "OnClick", (object?)EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Logout));
            __builder2.AddAttribute(31, "ChildContent", (RenderFragment)(__builder3 =>
            {
                __builder3.AddContent(32, "Log out");
            }));
            __builder2.CloseComponent();
        }));
        // Stores the rendered Menu instance in _menu for the avatar's click handler.
        __builder.AddComponentReferenceCapture(33, (object __value) => { _menu = (DorvoVan.UI.Blazor.Components.Common.Menu.Menu)__value; });
        __builder.CloseComponent();
    }
}
