/*
 * Renders one header navigation entry with an optional number badge. It builds every CSS class
 * string from a single active flag, and that flag changes only through SetActive.
 */
using DorvoVan.UI.Blazor.Components.Common.Navigation;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Individual.Header.Navigation;

public partial class HeaderNavLink : ComponentBase
{
    private const string SharedTransitionClass = "transition duration-200";
    
    private bool _isActive;
    
    [Parameter] public int? Number { get; set; }
    [Parameter] public string Name { get; set; } = string.Empty;
    [Parameter] public bool Divider { get; set; }
    [Parameter] public string Url { get; set; } = string.Empty;
    [Parameter] public string? Class { get; set; }

    private string WrapperClass =>
        "relative flex flex-col justify-center h-full cursor-pointer group";

    private string NameClasses =>
        $"text-lg font-medium {NameStateClass} {SharedTransitionClass}";

    private string NameStateClass =>
        _isActive ? "text-primary-400" : "text-gray-950 group-hover:text-primary-400";

    private string BorderClasses =>
        $"absolute inset-x-0 bottom-0 h-0.5 {BorderStateClass} {SharedTransitionClass}";

    private string BorderStateClass =>
        _isActive ? "bg-primary-400" : "bg-opacity-0 group-hover:bg-opacity-100 group-hover:bg-primary-300";

    private string NumberClasses =>
        $"flex items-center justify-center p-1.5 mr-2 w-4 h-4 rounded text-sm {NumberStateClass} {SharedTransitionClass}";

    private string NumberStateClass =>
        _isActive
            ? "bg-primary-100 text-primary-400"
            : "bg-gray-100 text-gray-700 group-hover:bg-primary-100 group-hover:text-primary-400";

    /// <summary>
    /// Puts the caller's Class first. When Class is null, the result starts with a space, which has
    /// no effect inside a class attribute.
    /// </summary>
    private string NavigationLinkClass =>
        $"{Class} mr-8 h-full";

    /// <summary>
    /// Only writer of _isActive. The name, border and number state class properties all read it, so
    /// a single call restyles them together.
    /// </summary>
    private void SetActive(bool isActive) => _isActive = isActive;
}
