/*
 * An optional component size; being nullable, it can stay unset.
 */
using DorvoVan.UI.Blazor.Components.Enums;

namespace DorvoVan.UI.Blazor.Components.Abstractions;

public interface ISize
{
    Size? Size { get; }
}
