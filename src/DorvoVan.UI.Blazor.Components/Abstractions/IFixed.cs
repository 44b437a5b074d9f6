/*
 * Settings for opening an element in fixed position, covering width, minimum width, offset and
 * placement; IFixedService.GetPlacementStyles reads them.
 */
using DorvoVan.UI.Blazor.Components.Enums;

namespace DorvoVan.UI.Blazor.Components.Abstractions;

public interface IFixed
{
    bool OpenFixed { get; set; }

    bool DynamicFixedWidth { get; set; }

    int? OpenFixedOffset { get; set; }
    
    int? OpenFixedWidth { get; set; }

    int? OpenFixedMinWidth { get; set; }

    Placement Placement { get; set; }
}
