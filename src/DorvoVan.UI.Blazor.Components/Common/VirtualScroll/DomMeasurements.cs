namespace DorvoVan.UI.Blazor.Components.Common.VirtualScroll;

/// <summary>
/// Defines the dimensions of a scroll box
/// </summary>
public record DomMeasurements
{
    /// <summary>
    /// Defines the height of the entire scroll box
    /// </summary>
    public int ScrollBoxHeight { get; init; }

    /// <summary>
    /// Defines the scroll height of the entire scroll box
    /// </summary>
    public int ScrollBoxScrollHeight { get; init; }

    /// <summary>
    /// Defines the height of the header and footer if not shrinkwrapped
    /// </summary>
    public int ScrollBoxHeaderFooterHeight { get; init; }

    /// <summary>
    /// Defines the offset from the top of the document to the start of the wrapping list
    /// </summary>
    public int ListWrapperTopOffset { get; init; }

    /// <summary>
    /// Defines the offset from the top of the document to the bottom spacer element
    /// </summary>
    public int BottomSpacerOffset { get; init; }

    /// <summary>
    /// Defines the height of the bottom spacer element
    /// </summary>
    public int BottomSpacerHeight { get; init; }

    /// <summary>
    /// Defines the offset from the top of the document to the top spacer element
    /// </summary>
    public int TopSpacerOffset { get; init; }

    /// <summary>
    /// Defines the height of the top spacer element
    /// </summary>
    public int TopSpacerHeight { get; init; }

    /// <summary>
    /// Defines the height of the visible header
    /// </summary>
    public int VisibleHeaderHeight { get; init; }

    /// <summary>
    /// Defines the height of the visible footer
    /// </summary>
    public int VisibleFooterHeight { get; init; }

    /// <summary>
    /// Defines the height of the hidden rows that are above
    /// </summary>
    public int TopHiddenRowsHeight { get; init; }

    /// <summary>
    /// Defines the height of the hidden rows that are below
    /// </summary>
    public int BottomHiddenRowsHeight { get; init; }

    /// <summary>
    /// Defines the height of the visible virtualized rows
    /// </summary>
    public int VisibleRowsHeight { get; init; }

    /// <summary>
    /// The vertical scroll position of the scroll box
    /// </summary>
    public int ScrollTop { get; init; }
}
