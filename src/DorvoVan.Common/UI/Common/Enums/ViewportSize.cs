namespace DorvoVan.UI.Common.Enums;

/// <summary>
/// Width class of the viewport a list is drawn in; the breakpoint names are other spellings of the
/// same three sizes.
/// </summary>
public enum ViewportSize
{
    Unknown,
    Mobile,
    Tablet,
    Desktop,

    XS = Mobile,
    Phablet = Tablet,
    SM = Tablet,
    TabletPlus = Desktop,
    LG = Desktop
}
