/*
 * An optional display type shared by components; being nullable, it can stay unset.
 */
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Components.Abstractions;

public interface IDisplayType
{
    DisplayType? DisplayType { get; }
}
