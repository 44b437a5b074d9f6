/*
 * Exposes an optional corner-rounding choice; being nullable, it can stay unset.
 */
using DorvoVan.UI.Blazor.Components.Enums;

namespace DorvoVan.UI.Blazor.Components.Abstractions;

public interface IBorderRadius
{
    public BorderRadius? BorderRadius { get; }
}
