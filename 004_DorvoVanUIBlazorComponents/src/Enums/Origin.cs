namespace DorvoVan.UI.Blazor.Components.Enums;

/// <summary>
/// Side from which an openable panel starts.
/// </summary>
public enum Origin
{
    Right,
    Left
}
