namespace DorvoVan.UI.Blazor.Components.Common.VirtualScroll;

/// <summary>
/// Details about any expanded rows
/// </summary>
public record ExpandedRowMetadata
{
    /// <summary>
    /// The page number containing the expanded row
    /// </summary>
    public int Page { get; init; }

    /// <summary>
    /// The row of the page that is expanded
    /// </summary>
    public int Row { get; init; }

    /// <summary>
    /// How much additional height is attributed to expanded rows
    /// </summary>
    public int Height { get; init; }
}
