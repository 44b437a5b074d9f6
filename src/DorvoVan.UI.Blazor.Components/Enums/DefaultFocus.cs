/*
 * Where focus lands first: the element, or its first or last child.
 */
namespace DorvoVan.UI.Blazor.Components.Enums;

public enum DefaultFocus
{
    Element,
    FirstChild,
    LastChild
}
