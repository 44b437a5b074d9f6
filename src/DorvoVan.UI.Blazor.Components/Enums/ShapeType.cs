/*
 * Shapes a component can take: circle, rounded or square.
 */
namespace DorvoVan.UI.Blazor.Components.Enums;

public enum ShapeType
{
    Circle,
    Rounded,
    Square
}
