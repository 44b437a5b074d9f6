namespace DorvoVan.UI.Common.Enums;

/// <summary>
/// Size class of a window dimension; each value is its size in pixels, so sizes compare by number.
/// </summary>
public enum WindowSize
{
    Xs = 0,
    Height374 = 374,
    Sm = 640,
    Height640 = Sm,
    Height768 = 768,
    Desktop = 1024
}
