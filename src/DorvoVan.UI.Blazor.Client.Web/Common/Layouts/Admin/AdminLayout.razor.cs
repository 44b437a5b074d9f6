/*
 * Lays out admin pages as a full-screen column. At the top is a Header holding a brand link to the
 * admin dashboard, a spacer, a "Crash App" button and the profile menu, and the page body follows
 * below. This layout is nested under AdminAuthLayout, so its markup renders only after the admin
 * policy check passes.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Interactions;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Profile;
using DorvoVan.UI.State.Features.Agent.Core.Actions;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Admin;

/// <summary>
/// This whole layout is the Body of AdminAuthLayout, which renders RedirectToLogin instead of its
/// Body for users who fail the policy, so those users never reach this render.
/// </summary>
[Layout(typeof(AdminAuthLayout))]
public class AdminLayout : StatefulLayout
{
    /// <summary>
    /// Supplies the display name used in the brand icon's alt text.
    /// </summary>
    [Inject] public IAppConfig AppConfig { get; set; }

    private const string AdminLayoutWrapperClass = "flex flex-col w-screen h-svh";
    private const string AdminLayoutActionsWrapperClass = "flex flex-row items-center space-x-3 md:space-x-6 pr-2";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", AdminLayoutWrapperClass);
        builder.OpenComponent<global::DorvoVan.UI.Blazor.Components.Layout.Header>(2);
        // The header content lives in a separate method, but its sequence numbers 4 to 22 fill the
        // gap between 3 here and 23 below, so each source position keeps a unique, stable number
        // for diffing.
        builder.AddAttribute(3, "ChildContent", new RenderFragment(this.RenderHeaderContent));
        builder.CloseComponent();
        builder.AddMarkupContent(23, "\n\n    \n    ");
        builder.AddContent(24, this.Body);
        builder.CloseElement();
    }

    private void RenderHeaderContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(4, "a");
        builder.AddAttribute(5, "class", "pl-2");
        builder.AddAttribute(6, "href", "/admin/dashboard");
        builder.OpenElement(7, "img");
        builder.AddAttribute(8, "class", "w-8 h-8");
        builder.AddAttribute(9, "src", "/assets/common/brand-icon.svg");
        // A display name of "Ledger" gives the alt text "Ledger Icon".
        builder.AddAttribute(10, "alt", this.AppConfig.AppDisplayName + " Icon");
        builder.CloseElement();
        builder.CloseElement();
        // The flex-grow div takes up the free space in the header row and pushes the button and
        // profile menu to the right edge.
        builder.AddMarkupContent(11, "\n\n        <div class=\"flex-grow\"></div>\n\n        ");

        builder.OpenComponent<Button>(12);
        builder.AddComponentParameter(13, "Size", Size.Small);
        builder.AddComponentParameter(14, "DisplayType", DisplayType.Secondary);
        builder.AddComponentParameter(15, "Class", "mr-4");
        // Clicking throws an exception with the message "Sentry Test" from the event callback, and
        // nothing here catches it.
        builder.AddComponentParameter(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => throw new Exception("Sentry Test"))));
        builder.AddAttribute(17, "ChildContent", new RenderFragment(content => content.AddContent(18, "Crash App")));
        builder.CloseComponent();
        builder.AddMarkupContent(19, "\n\n        \n        ");

        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", AdminLayoutActionsWrapperClass);
        builder.OpenComponent<Header.Menus.ProfileMenu>(22);
        builder.CloseComponent();
        builder.CloseElement();
    }
}
