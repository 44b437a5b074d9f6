namespace DorvoVan.UI.Blazor.Components.Common.VirtualScroll;

/// <summary>
/// Details about any hidden rows
/// </summary>
public record HiddenRowsMetadata
{
    /// <summary>
    /// The total height of all hidden rows
    /// </summary>
    public int Height { get; init; }

    /// <summary>
    /// The hidden rows themselves - a set of tuples of a page and a row within that page
    /// </summary>
    public HashSet<(int, int)> Rows { get; init; } = [];

    /// <summary>
    /// The hidden header rows themselves - a set of tuples of a page and a row within that page
    /// </summary>
    public HashSet<(int, int)> HeaderRows { get; init; } = [];
}
