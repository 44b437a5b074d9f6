namespace DorvoVan.UI.Blazor.Components.Common.VirtualScroll;

// Position of a row in the virtual grid space
public record RowPosition(int PageNumber, int RowIndex);
