namespace DorvoVan.UI.Blazor.Components.Enums;

/// <summary>
/// Shapes available for skeleton placeholders.
/// </summary>
public enum SkeletonType
{
    Text,
    Circle,
    Rectangle
}
