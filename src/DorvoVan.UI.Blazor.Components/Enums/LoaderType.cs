namespace DorvoVan.UI.Blazor.Components.Enums;

/// <summary>
/// Orientation of the loading indicator.
/// </summary>
public enum LoaderType
{
    Horizontal,
    Vertical,
    // Other names callers use.
    Skeleton = Horizontal, Spinner = Vertical
}
