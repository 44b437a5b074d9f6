/*
 * Supplies the individual-section navigation menu with a fixed list of routes and labels, and a
 * check that tells whether a route is the current page.
 */
using System;
using System.Collections.Generic;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Microsoft.AspNetCore.Components;
using Target = DorvoVan.UI.Blazor.Components.Enums.Target;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Individual.Header.Menus;

public partial class NavMenu : ComponentBase
{
    private Menu _menuRef = null!;
    
    [Inject] public required NavigationManager NavigationManger { get; set; }
    [Inject] public required IStateLoader<IndividualState> IndividualState { get; set; }

    /// <summary>
    /// Builds a new four-entry list on every read. Each url starts with a slash so it lines up with
    /// the path that IsUrlActive builds.
    /// </summary>
    private List<(string url, string displayName)> MenuItems =>
    [
        ("/individual/import", "Import"),
        ("/individual/transactions", "Transactions"),
        ("/individual/portfolio", "Portfolio"),
        ("/individual/reports", "Tax Reports")
    ];

    /// <summary>
    /// Prefixes the base-relative path with a slash and compares it exactly, ignoring case. So
    /// ".../Individual/Portfolio" matches "/individual/portfolio", but any query string left in the
    /// path breaks the match.
    /// </summary>
    private bool IsUrlActive(string url) =>
        $"/{NavigationManger.ToBaseRelativePath(NavigationManger.Uri)}"
            .Equals(url, StringComparison.OrdinalIgnoreCase);
}
