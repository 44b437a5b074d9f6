namespace DorvoVan.UI.Blazor.Components.Enums;

/// <summary>
/// Side from which an openable panel starts.
/// </summary>
public enum Origin
{
    Right,
    Left,
    // Other names callers use: the menu opens aligned to that side.
    TopRight = Right, BottomRight = Right,
    TopLeft = Left, BottomLeft = Left
}
