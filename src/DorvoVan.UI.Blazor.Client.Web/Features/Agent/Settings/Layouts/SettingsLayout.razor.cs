/*
 * Wraps settings pages in a LeftSidebarPage titled "Settings" whose sidebar lists a single "My
 * Account" link, and passes Body through as that page's Content fragment, while the Layout
 * attribute nests the whole result inside AgentLayout.
 */
using System.Collections.Generic;
using DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Agent;
using DorvoVan.UI.Blazor.Client.Web.Common.NavMenu;
using DorvoVan.UI.Blazor.Client.Web.Common.Pages;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Agent.Settings.Layouts;

[Layout(typeof(AgentLayout))]
public class SettingsLayout : AgentLayout
{
    private List<NavMenuItemModel> MenuItems = new()
    {
        new NavMenuItemModel("/agent/settings", IconType.Key, "My Account")
    };

    /// <summary>
    /// Overriding without calling the base replaces the inherited render tree, so the AgentLayout
    /// frame comes from the Layout attribute, not from the base class.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<LeftSidebarPage>(0);
        builder.AddComponentParameter(1, "Title", "Settings");
        builder.AddComponentParameter(2, "MenuItems", MenuItems);
        builder.AddAttribute(3, "Content", (RenderFragment)(contentBuilder =>
        {
            contentBuilder.AddContent(4, Body);
        }));
        builder.CloseComponent();
    }
}
