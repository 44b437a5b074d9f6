/*
 * Record holding a page's pixel height, plus int-keyed maps of expanded rows and group headers.
 */
namespace DorvoVan.UI.Blazor.Components.Common.VirtualScroll;

public record PageMetadata
{
    public int PxHeight { get; set; }
    public Dictionary<int, int> ExpandedRows { get;  init; } = new();
    public Dictionary<int, string> GroupHeaders { get;  init; } = new();
}
