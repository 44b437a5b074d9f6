namespace DorvoVan.UI.Blazor.Components.Enums;

/// <summary>
/// SelectAll marks the option that selects every item at once.
/// </summary>
public enum SelectOptionType
{
    Basic,
    SelectAll,
    // Other name callers use.
    Default = Basic
}
