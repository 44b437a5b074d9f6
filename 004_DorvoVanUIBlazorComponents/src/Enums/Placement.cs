namespace DorvoVan.UI.Blazor.Components.Enums;

/// <summary>
/// Where a floating element sits relative to its anchor; None means no placement is applied.
/// </summary>
public enum Placement
{
    Left,
    Right,
    Top,
    Bottom,
    TopLeft,
    TopRight,
    BottomRight,
    BottomLeft,
    Center,
    None
}
