/*
 * Lays out the support dashboard as a full-viewport column: a TopBar, then a Header with a brand
 * link back to the dashboard and a ProfileMenu after a spacer, then a LeftSidebarPage showing two
 * navigation entries beside the routed page's Body. The Layout attribute nests this layout inside
 * SupportAuthLayout, so the chrome renders only after the "support" policy passes. On each render,
 * the current value from the injected user state loader flows down to ProfileMenu.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Support.Header.Menus;
using DorvoVan.UI.Blazor.Client.Web.Common.NavMenu;
using DorvoVan.UI.Blazor.Client.Web.Common.Pages;
using DorvoVan.UI.Blazor.Components.Common.TopBar;
using DorvoVan.UI.Blazor.Components.Layout;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Support;

/// <summary>
/// Blazor wraps this layout in SupportAuthLayout, making the authorization gate the outer layout
/// and this layout its Body.
/// </summary>
[Layout(typeof(SupportAuthLayout))]
public class SupportLayout : StatefulLayout
{
    [Inject]
    public IStateLoader<UserState> UserState { get; set; } = default!;

    [Inject]
    public IAppConfig AppConfig { get; set; } = default!;

    /// <summary>
    /// Created once per layout instance and passed as the same list to LeftSidebarPage on every
    /// render. Each entry pairs a route, an icon and a label.
    /// </summary>
    private List<NavMenuItemModel> MenuItems = new() {
        new NavMenuItemModel("/support/dashboard", IconType.User, "User Management"),
        new NavMenuItemModel("/support/dashboard/global", IconType.Gear, "Global Tools")
    };

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "flex flex-col w-screen h-svh");
        __builder.OpenComponent<TopBar>(2);
        __builder.CloseComponent();
        __builder.AddMarkupContent(3, "\n\n    ");
        __builder.OpenComponent<global::DorvoVan.UI.Blazor.Components.Layout.Header>(4);
        __builder.AddAttribute(5, "ChildContent", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenElement(6, "a");
            __builder2.AddAttribute(7, "class", "pl-2");
            __builder2.AddAttribute(8, "href", "/support/dashboard");
            __builder2.OpenElement(9, "img");
            __builder2.AddAttribute(10, "class", "w-8 h-8");
            __builder2.AddAttribute(11, "src", "/assets/common/brand-icon.svg");
            __builder2.AddAttribute(12, "alt", AppConfig.AppDisplayName + " Icon");
            __builder2.CloseElement();
            __builder2.CloseElement();
            // An empty flex-grow div sits between the icon link and the ProfileMenu as a spacer.
            __builder2.AddMarkupContent(13, "\n\n        <div class=\"flex-grow\"></div>\n\n        ");
            __builder2.OpenComponent<ProfileMenu>(14);
            // Read on each render, so ProfileMenu receives whatever value the loader holds at that
            // moment.
            __builder2.AddComponentParameter(15, "UserStateValue", (object?)UserState.Value);
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(16, "\n    \n    ");
        __builder.OpenComponent<LeftSidebarPage>(17);
        __builder.AddComponentParameter(18, "Title", (object?)"Dashboard");
        __builder.AddComponentParameter(19, "MenuItems", (object?)MenuItems);
        __builder.AddAttribute(20, "Content", (RenderFragment)(__builder2 =>
        {
            __builder2.AddContent(21, Body);
        }));
        __builder.CloseComponent();
        __builder.CloseElement();
    }
}
