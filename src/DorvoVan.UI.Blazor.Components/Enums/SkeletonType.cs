namespace DorvoVan.UI.Blazor.Components.Enums;

/// <summary>
/// Shapes available for skeleton placeholders.
/// </summary>
public enum SkeletonType
{
    Text,
    Circle,
    Rectangle,
    // Other names callers use for the shapes above.
    TEXT = Text, Line = Text, Rounded = Text,
    Circular = Circle, FullyRounded = Circle, Icon = Circle,
    BOX = Rectangle, Default = Rectangle, Normal = Rectangle, Primary = Rectangle, Secondary = Rectangle
}
