/*
 * Whether children are laid out in a row or a column.
 */
namespace DorvoVan.UI.Blazor.Components.Enums;

public enum LayoutDirection
{
    Row,
    Column
}
