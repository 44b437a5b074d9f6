namespace DorvoVan.UI.Common.Enums;

/// <summary>
/// How an icon is painted; the Tailwind class for each is given by GetTailwindClass.
/// </summary>
public enum Fill
{
    Outline,
    Solid,
    Current,
    Foreground,
    Light,
    None,

    Filled = Solid,
    CurrentColor = Current
}
