/*
 * Renders a tiny info icon button with no background, wrapped in a tooltip that is anchored at the
 * top right and shows TooltipText as its content. The component holds no state beyond that one
 * parameter.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Modals.MissingHistoricalPrice;

/// <summary>
/// The component for the button that shows the help tooltip on the historical price input field.
/// </summary>
public class HistoricalPriceInputHelpButton: ComponentBase {
    /// <summary>
    /// The text to display in the tooltip.
    /// </summary>
    [Parameter] public string? TooltipText { get; set; }

    /// <summary>
    /// Tooltip is the outer component and IconButton is its ChildContent, so the tooltip attaches
    /// to the icon. The mr-1.5 wrapper class spaces the icon from whatever follows it.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder) {
        __builder.OpenComponent<Tooltip>(0);
        __builder.AddComponentParameter(1, "Placement", ((global::DorvoVan.UI.Blazor.Components.Enums.Placement?)(Placement.TopRight)));
        __builder.AddComponentParameter(2, "WrapperClass", ((string)("mr-1.5")));
        // A null TooltipText passes straight through to Tooltip unchanged.
        __builder.AddComponentParameter(3, "Content", ((string)TooltipText));
        __builder.AddAttribute(4, "ChildContent", ((RenderFragment)((__builder2) => {
            __builder2.OpenComponent<IconButton>(5);
            __builder2.AddComponentParameter(6, "DisplayType", ((global::DorvoVan.UI.Common.Enums.DisplayType?)(DisplayType.TaskEmpty)));
            __builder2.AddComponentParameter(7, "Icon", ((global::DorvoVan.UI.Common.Enums.IconType)(IconType.Info)));
            __builder2.AddComponentParameter(8, "Size", ((DorvoVan.UI.Blazor.Components.Enums.Size?)(Size.Tiny)));
            // With the background off and the TaskEmpty display type, only the Info icon is drawn
            // at Tiny size.
            __builder2.AddComponentParameter(9, "DisableBackground", ((bool)(true)));
            __builder2.CloseComponent();
        })));
        __builder.CloseComponent();
    }
}
