namespace DorvoVan.UI.Common.Models;

/// <summary>
/// An element's bounding client rectangle in whole CSS pixels, relative to the viewport.
/// </summary>
public class DOMRect
{
    public int X { get; set; }

    public int Y { get; set; }

    public int Width { get; set; }

    public int Height { get; set; }

    public int Top { get; set; }

    public int Right { get; set; }

    public int Bottom { get; set; }

    public int Left { get; set; }
}
