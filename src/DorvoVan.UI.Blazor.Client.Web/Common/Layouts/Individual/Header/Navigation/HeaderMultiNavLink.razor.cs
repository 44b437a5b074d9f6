/*
 * Renders one header link that stands for several routes. It shows the label of whichever listed
 * route is current, or the reports label when none is. It subscribes to
 * NavigationManager.LocationChanged in OnInitialized, recomputes the active flag and label on each
 * navigation, and unsubscribes in Dispose. Every state class property switches on _isActive, so a
 * route change restyles the name, border, number and expand icon together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Target = DorvoVan.UI.Blazor.Components.Enums.Target;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Individual.Header.Navigation;

public partial class HeaderMultiNavLink : ComponentBase, IDisposable
{
    /// <summary>
    /// Maps each route covered by this link to its label. Keys must start with a slash to compare
    /// against IsUrlActive; a lookup by any other key throws.
    /// </summary>
    private static readonly Dictionary<string, string> _links = new()
    {
        { "/individual/reports", "Tax Reports" },
        { "/individual/portfolio", "Portfolio" }
    };

    private Menu _menu = null!;
    private int _number = 3;
    /// <summary>
    /// Starts as the reports label, so the field already holds a value before OnInitialized runs.
    /// </summary>
    private string _name = _links["/individual/reports"];
    private bool _isActive;

    private const string SharedTransitionClass = "transition duration-200";

    [Inject] public required NavigationManager NavigationManger { get; set; }

    /// <summary>
    /// Used to determine if child is active. Returns null for no match
    /// </summary>
    private string? GetActiveName() =>
        _links.FirstOrDefault(link => IsUrlActive(link.Key)).Value;

    /// <summary>
    /// Whether a url matches the route exactly
    /// </summary>
    private bool IsUrlActive(string url) =>
        $"/{NavigationManger.ToBaseRelativePath(NavigationManger.Uri)}"
            .Equals(url, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Navigation events arrive outside Blazor's render cycle, so StateHasChanged is needed to
    /// redraw. For example, going to /individual/portfolio sets _isActive to true and _name to
    /// "Portfolio". Going to /individual/import sets _isActive to false and falls back to "Tax
    /// Reports".
    /// </summary>
    private void OnLocationChanged(object? sender, LocationChangedEventArgs args)
    {
        _isActive = GetActiveName() is not null;
        _name = GetActiveName() ?? _links["/individual/reports"];

        StateHasChanged();
    }

    protected override void OnInitialized()
    {
        NavigationManger.LocationChanged += OnLocationChanged;

        _isActive = GetActiveName() is not null;
        _name = GetActiveName() ?? _links["/individual/reports"];
    }


    /// <summary>
    /// Removes the handler added in OnInitialized, so the navigation manager stops calling into
    /// this component once it is disposed.
    /// </summary>
    public void Dispose() =>
        NavigationManger.LocationChanged -= OnLocationChanged;


    private string NameClasses =>
        $"text-lg font-medium {NameStateClass} {SharedTransitionClass}";

    private string NameStateClass =>
        !_isActive ? "text-gray-950 group-hover:text-primary-400" : "text-primary-400";

    private string BorderClasses =>
        "absolute inset-x-0 bottom-0 h-0.5 " +
        $"{BorderStateClass} {SharedTransitionClass}";

    private string BorderStateClass =>
        !_isActive
            ? "bg-opacity-0 group-hover:bg-opacity-100 group-hover:bg-primary-300"
            : "bg-primary-400";

    private string NumberClasses =>
        "flex items-center justify-center p-1.5 mr-2 w-4 h-4 rounded text-sm " +
        $"{NumberStateClass} {SharedTransitionClass}";

    private string NumberStateClass =>
        !_isActive
            ? "bg-gray-100 text-gray-700 group-hover:bg-primary-100 group-hover:text-primary-400"
            : "bg-primary-100 text-primary-400";

    public string ExpandIconClass =>
        !_isActive ? "text-gray-950 group-hover:text-primary-400 ml-2.5" : "text-primary-400 ml-2.5";
}
