/*
 * Computes style strings for fixed-position elements from IFixed settings and element references.
 * It also checks, through FitsPlacement, whether an element of a given height fits a placement,
 * optionally inside a wrapper element.
 */
using System.Threading.Tasks;
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Enums;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Services.Fixed;

public interface IFixedService
{
    Task<string> ResetPlacementStyles(int delay = 0);

    Task<string> GetPlacementStyles(
        IFixed @fixed,
        ElementReference element,
        ElementReference fixedElement);

    Task<bool> FitsPlacement(Placement placement,
        ElementReference element,
        int elementHeight,
        ElementReference? wrapper = null);
}
