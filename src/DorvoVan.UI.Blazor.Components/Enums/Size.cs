namespace DorvoVan.UI.Blazor.Components.Enums;

/// <summary>
/// Size steps ordered from smallest to largest.
/// </summary>
public enum Size
{
    ExtraSmall,
    Small,
    Medium,
    Large,
    ExtraLarge,
    // Other names callers use for the sizes above.
    XSmall = ExtraSmall, XS = ExtraSmall, xs = ExtraSmall, Tiny = ExtraSmall, ExtraExtraSmall = ExtraSmall,
    S = Small, SM = Small, Sm = Small, sm = Small, small = Small, SMALL = Small,
    M = Medium, MD = Medium, Md = Medium, md = Medium, medium = Medium, MEDIUM = Medium,
    L = Large, LG = Large,
    XL = ExtraLarge, XLarge = ExtraLarge,
    // No size of their own: components fall back to their default.
    None,
    Long
}
