namespace DorvoVan.UI.Common.Models;

/// <summary>
/// A heading shown in a list just before the row at AppearsBeforeRowIndex; a record, so equal
/// headers collapse in a set.
/// </summary>
public record ListGroupHeader
{
    public int AppearsBeforeRowIndex { get; init; }

    public string Title { get; init; } = string.Empty;
}
