using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Common.VirtualScroll;

/// <summary>
/// Event arguments for an expanded row being toggled
/// </summary>
public record ExpandedToggledEventArgs
{
    /// <summary>
    /// The page number of the expanded row being toggled
    /// </summary>
    public int PageNumber { get; init; }

    /// <summary>
    /// The row within the page that was toggled
    /// </summary>
    public int RowIndex { get; init; }

    /// <summary>
    /// The expanded state of the row
    /// </summary>
    public bool Expanded { get; init; }

    /// <summary>
    /// A reference to the callers element
    /// </summary>
    public ElementReference RowRef { get; init; }
}
