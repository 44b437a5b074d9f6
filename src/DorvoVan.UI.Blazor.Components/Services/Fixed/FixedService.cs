/*
 * Computes inline CSS that places a floating element with position:fixed beside an anchor element,
 * and tests whether a placement has room. Both checks read bounding rectangles through a JS
 * runtime service resolved from a new scope on every call, plus window measurements or a wrapper's
 * rectangle. A failed lookup is logged and yields an empty style or false rather than an
 * exception. GetPlacementStyles also writes the chosen Placement back onto the IFixed it receives.
 */
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Window;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Models;
using DorvoVan.UI.Common.Services.JSRuntime;

using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace DorvoVan.UI.Blazor.Components.Services.Fixed;

public class FixedService : IFixedService
{
    private readonly IWindowService _windowService;

    private readonly IServiceScopeFactory _serviceScopeFactory;

    private readonly ILogger<FixedService> _logger;

    public FixedService(IServiceScopeFactory serviceScopeFactory, IWindowService windowService, ILogger<FixedService> logger)
    {
        _windowService = windowService;
        _serviceScopeFactory = serviceScopeFactory;
        _logger = logger;
    }

    /// <summary>
    /// Returns an empty style string as the fallback result. A positive delay waits that many
    /// milliseconds first; zero or a negative value returns at once.
    /// </summary>
    public async Task<string> ResetPlacementStyles(int delay = 0)
    {
        if (delay > 0) await Task.Delay(delay);

        return string.Empty;
    }

    public async Task<string> GetPlacementStyles(IFixed @fixed, ElementReference element, ElementReference fixedElement)
    {
        // A closed fixed element gets no positioning style.
        if (!@fixed.OpenFixed)
        {
            return await ResetPlacementStyles();
        }

        var jsRuntimeService = this.GetJsRuntimeService();

        if (jsRuntimeService is null)
        {
            _logger.LogWarning("Failed to GetPlacementStyles. Unable to resolve scoped IJSRuntimeService.");
            return await ResetPlacementStyles();
        }

        var windowMeasurements = await _windowService.GetWindowMeasurements(false);

        if (windowMeasurements is null)
        {
            _logger.LogWarning("Failed to GetPlacementStyles. Unable to GetWindowMeasurements.");
            return await ResetPlacementStyles();
        }

        var (elementDomRect, elementDomRectIsSuccess) = await jsRuntimeService.GetBoundingClientRect(element);
        var (fixedElementDomRect, fixedElementDomRectIsSuccess) = await jsRuntimeService.GetBoundingClientRect(fixedElement);

        if (!fixedElementDomRectIsSuccess
            || !elementDomRectIsSuccess
            || fixedElementDomRect is null
            || elementDomRect is null)
        {
            _logger.LogWarning("Failed to GetPlacementStyles due to failed execution of GetBoundingClientRect.");
            return await ResetPlacementStyles();
        }

        // An explicit OpenFixedWidth overrides the measured width. The vertical room needed is the
        // floating element's height plus the configured offset.
        var width = @fixed.OpenFixedWidth ?? fixedElementDomRect.Width;
        int? heightOffsetFromTop = fixedElementDomRect.Height + @fixed.OpenFixedOffset;

        // fitsTopPlacement is true when the space below the anchor is too small, and
        // parentOffsetFromBottom is true when the space above is large enough. For example, take a
        // window 800 high, an anchor with top 700 and bottom 730, a floating height of 200 and an
        // offset of 8. That needs 208; 938 exceeds 800 and 700 exceeds 208, so Top is chosen.
        var fitsTopPlacement = elementDomRect.Bottom + heightOffsetFromTop > windowMeasurements.Height;
        var spaceToTargetFromTop = elementDomRect.Top < heightOffsetFromTop;
        var parentOffsetFromBottom = elementDomRect.Top > heightOffsetFromTop;
        var spaceToTargetFromBottom = windowMeasurements.Height - elementDomRect.Bottom > heightOffsetFromTop;

        // Order matters. Top means no room below but room above; Bottom means no room above but
        // room below. Center means no room either way while the element still fits the window
        // height; an element taller than the window gets no style. With room both above and below,
        // no branch matches, so the IFixed keeps its existing Placement.
        if (fitsTopPlacement && parentOffsetFromBottom)
        {
            @fixed.Placement = Placement.Top;
        }
        else if (spaceToTargetFromTop && spaceToTargetFromBottom)
        {
            @fixed.Placement = Placement.Bottom;
        }
        else if (fitsTopPlacement && spaceToTargetFromTop && fixedElementDomRect.Height <= windowMeasurements.Height)
        {
            @fixed.Placement = Placement.Center;
        }
        else if (fitsTopPlacement && spaceToTargetFromTop)
        {
            return await ResetPlacementStyles();
        }

        var widthStyle = $"width:{width}px;";
        var minWidthStyle = $"min-width:{@fixed.OpenFixedMinWidth ?? 0}px;";
        // Widths are capped at 98% of the window. Center centres horizontally: a window 1000 wide
        // and width 400 give max-width 980 and left 300. Other placements align with the anchor's
        // left edge and shrink max-width by that offset.
        var windowWidth = windowMeasurements.Width * 0.98;
        var maxWidthStyle = @fixed.Placement is Placement.Center
            ? $"max-width:{windowWidth}px;"
            : $"max-width:{windowWidth - elementDomRect.Left}px;";
        var leftStyle = @fixed.Placement is Placement.Center
            ? $"left:{(windowMeasurements.Width - Math.Min(width, windowWidth)) / 2}px;"
            : $"left:{elementDomRect.Left}px;";

        var style = $"position:fixed; {leftStyle} {widthStyle} {minWidthStyle} {maxWidthStyle} margin:0; padding:0;";

        // Top puts the element's bottom edge just above the anchor (800 - 700 + 8 = 108px in the
        // earlier example). Center centres it vertically. Any other placement puts its top just
        // below the anchor plus the offset.
        return @fixed.Placement switch
        {
            Placement.Top =>
                $"{style} bottom:{windowMeasurements.Height - elementDomRect.Top + @fixed.OpenFixedOffset}px;",
            Placement.Center =>
                $"{style} bottom:{(windowMeasurements.Height - fixedElementDomRect.Height) / 2}px; top:auto;",
            _ =>
                $"{style} top:{elementDomRect.Bottom + @fixed.OpenFixedOffset}px;"
        };
    }

    /// <summary>
    /// Space above and below the element is measured inside wrapper when one is given, otherwise
    /// against the window. Top is true when the space below is under elementHeight and smaller than
    /// the space above. Bottom is true when the space above is under elementHeight and the space
    /// below exceeds it. Example: 300 above, 100 below and height 150 make Top true.
    /// </summary>
    public async Task<bool> FitsPlacement(Placement placement, ElementReference element, int elementHeight, ElementReference? wrapper)
    {
        var jsRuntimeService = this.GetJsRuntimeService();

        if (jsRuntimeService is null)
        {
            _logger.LogWarning("Failed to FitsPlacement. Unable to resolve scoped IJSRuntimeService.");
            return false;
        }

        var (elementDomRect, elementDomRectIsSuccess) = await jsRuntimeService.GetBoundingClientRect(element);

        if (!elementDomRectIsSuccess || elementDomRect is null) return false;

        var fitHeight = 0;
        var fitWindowHeight = 0;

        if (wrapper is not null)
        {
            var (wrapperDomRect, wrapperDomRectIsSuccess) = await jsRuntimeService.GetBoundingClientRect(wrapper.Value);

            if (!wrapperDomRectIsSuccess || wrapperDomRect is null) return false;

            fitHeight = elementDomRect.Top - wrapperDomRect.Top;
            fitWindowHeight = wrapperDomRect.Bottom - elementDomRect.Bottom;
        }
        else
        {
            var windowMeasurements = await _windowService.GetWindowMeasurements(true);

            if (windowMeasurements is null)
            {
                _logger.LogWarning("Failed to FitsPlacement. Unable to GetWindowMeasurements.");
                return false;
            }

            fitHeight = elementDomRect.Top;
            fitWindowHeight = windowMeasurements.Height - elementDomRect.Bottom;
        }

        return placement switch
        {
            Placement.Top => fitWindowHeight < elementHeight && fitWindowHeight < fitHeight,
            Placement.Bottom => fitHeight < elementHeight && fitWindowHeight > fitHeight,
            _ => false
        };
    }

    /// <summary>
    /// Resolves IJSRuntimeService from a newly created scope on each call, returning null when the
    /// provider has no registration for it.
    /// </summary>
    private IJSRuntimeService? GetJsRuntimeService()
    {
        var serviceScope = _serviceScopeFactory.CreateScope();
        IServiceProvider serviceProvider = serviceScope.ServiceProvider;

        return serviceProvider.GetService<IJSRuntimeService>();
    }
}
