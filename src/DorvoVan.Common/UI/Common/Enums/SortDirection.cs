namespace DorvoVan.UI.Common.Enums;

/// <summary>
/// Sort order of a list or column. Every member has its own value: the sort selects list all
/// members keyed by value.
/// </summary>
public enum SortDirection
{
    None,
    Ascending,
    Descending
}
