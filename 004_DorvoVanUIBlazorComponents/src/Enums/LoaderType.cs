namespace DorvoVan.UI.Blazor.Components.Enums;

/// <summary>
/// Orientation of the loading indicator.
/// </summary>
public enum LoaderType
{
    Horizontal,
    Vertical
}
