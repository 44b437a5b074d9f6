namespace DorvoVan.UI.Blazor.Components.Common.VirtualScroll;

/// <summary>
/// Chooses whether the virtual scroll shows a flat list or grouped items.
/// </summary>
public enum VirtualScrollDisplayMode
{
    List,
    Grouped
}
