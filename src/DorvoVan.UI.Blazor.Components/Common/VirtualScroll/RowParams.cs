using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Common.VirtualScroll;

public record RowParams<T>
{
    /// <summary>
    /// The row's rendering settings; each is required, so a row cannot be built with any left at
    /// its default.
    /// </summary>
    public required T Item { get; init; }
    public required VirtualScrollDisplayMode DisplayMode { get; init; }
    public required bool Debug { get; init; }
    public required int PxHeight { get; init; }

    /// Index of the page the row is rendered
    public required int PageNumber { get; init; }

    /// Index of the row on the page
    public required int RowIndex { get; init; }

    /// When true, the virtual scroll will instantly scroll to this row on render.
    public required bool ScrollTo { get; init; }

    /// <summary>
    /// Raised when the row's expanded state is toggled, letting the owning list update its
    /// expanded-row bookkeeping.
    /// </summary>
    public required EventCallback<ExpandedToggledEventArgs> OnExpandedToggled { get; init; }
    public required ViewportSize ViewportSize { get; init; }
}
