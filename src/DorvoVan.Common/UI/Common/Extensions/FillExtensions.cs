using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Common.Extensions;

public static class FillExtensions
{
    /// <summary>
    /// The Tailwind classes that paint an icon's paths: outline icons are stroked in the text
    /// colour, solid ones filled with it; None adds no class.
    /// </summary>
    public static string GetTailwindClass(this Fill fill) => fill switch
    {
        Fill.Outline => "fill-none stroke-current",
        Fill.Solid => "fill-current",
        Fill.Current => "fill-current",
        Fill.Foreground => "fill-gray-900",
        Fill.Light => "fill-white",
        _ => string.Empty
    };
}
