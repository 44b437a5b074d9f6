/*
 * Code-behind for a layout that takes page content, an optional title and a list of menu items,
 * and labels its menu with the item whose URL matches the current address, or "Menu" when none
 * match.
 */
#nullable enable
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.NavMenu;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Common.Navigation;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Pages;

public partial class LeftSidebarPage : StatefulComponent
{
    [Inject]
    private NavigationManager NavigationManger { get; set; } = null!;

    [Parameter]
    public RenderFragment Content { get; set; } = null!;

    [Parameter]
    public List<NavMenuItemModel> MenuItems { get; set; } = null!;

    [Parameter]
    public string? Title { get; set; }

    private string ActiveMenuItemName => MenuItems.FirstOrDefault(x => IsUrlActive(x.Url))?.Name ?? "Menu";

    /// <summary>
    /// A leading slash is prefixed to the base-relative path, so menu URLs must start with "/" to
    /// match; any query string remains part of the compared path.
    /// </summary>
    private bool IsUrlActive(string url) =>
        ("/" + NavigationManger.ToBaseRelativePath(NavigationManger.Uri))
            .Equals(url, StringComparison.OrdinalIgnoreCase);

    private Menu _menuRef = null!;
}
