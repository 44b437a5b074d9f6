namespace DorvoVan.UI.Blazor.Components.Common.VirtualScroll;

/// <summary>
/// Chooses whether the virtual scroll shows a flat list, grouped items, or a compact table (the
/// transaction lists toggle between List and Table).
/// </summary>
public enum VirtualScrollDisplayMode
{
    List,
    Grouped,
    Table
}
