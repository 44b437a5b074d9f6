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
    None,
    // Other names callers use for the placements above (Start/End: aligned to the reference's
    // left/right edge).
    TopStart = TopRight, top_start = TopRight, TopEnd = TopLeft,
    BottomStart = BottomRight, BottomEnd = BottomLeft, bottom = Bottom, Below = Bottom,
    RightEnd = Right, RIGHT_START = Right, right_start = Right, right = Right,
    START = Left, End = Right
}
