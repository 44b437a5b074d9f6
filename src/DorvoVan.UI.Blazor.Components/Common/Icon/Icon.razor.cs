using System.Text;
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using Microsoft.AspNetCore.Components;
using MarkupString = Microsoft.AspNetCore.Components.MarkupString;

namespace DorvoVan.UI.Blazor.Components.Common.Icon;

public partial class Icon : CLComponentBase, ISize
{
    /// <summary>
    /// The type of the icon to display
    /// </summary>
    [Parameter]
    public IconType Type { get; set; }

    /// <summary>
    /// The size of the icon to display
    /// </summary>
    [Parameter]
    public Enums.Size? Size { get; set; }

    /// <summary>
    /// Override the default viewBox for the icon, only for advanced use case when you specify the svg paths
    /// </summary>
    [Parameter]
    public string? ViewBox { get; set; }

    /// <summary>
    /// Whether to animate the icon by spinning it
    /// </summary>
    [Parameter]
    public bool Spin { get; set; }

    /// <summary>
    /// Whether to render an outline icon or a filled icon
    /// </summary>
    [Parameter]
    public DorvoVan.UI.Common.Enums.Fill Fill { get; set; }

    /// <summary>
    /// An explicit ViewBox parameter always wins; otherwise the icon type picks one, and any type
    /// not listed falls back to "0 0 24 24". KeyboardOrange maps to an empty string, not to the
    /// fallback.
    /// </summary>
    private string GetViewBox =>
        ViewBox ?? Type switch
        {
            IconType.Search => "-4 -3 24 24",
            IconType.GitLab => "0 0 100 101",
            IconType.DeleteSearch => "-1.3 -1 22 22",
            IconType.Sun => "-1.3 -1.3 14 14",
            IconType.KeyboardOrange => "",
            IconType.UpDownGreen => "0, 0, 19, 19",
            IconType.Plus => "0.6 0 15 15",
            IconType.CheckMark => "0 0 20 20",
            IconType.Minus => "0 0 15 15",
            IconType.Close_Minus => "4 4 16 16",
            IconType.ChevronLeft => "0 0 16 16",
            IconType.Close_Sign => "0 0 12 12",
            IconType.ChevronLeftDouble => "0 0 16 16",
            IconType.UnCheckMark => "0 0 20 20",
            IconType.Reload => "0 0 20 20",
            IconType.Store => "0 0 20 20",
            IconType.Delete => "0 0 38 38",
            IconType.DragDrop => "0 0 16 16",
            IconType.Copy => "0 0 16 16",
            IconType.Edit => "0 0 36 28",
            IconType.APIs => "0 0 20 20",
            IconType.Notification => "0 0 32 30",

            _ => "0 0 24 24"
        };

    /// <summary>
    /// Null parts render as empty text, so the class string may hold extra spaces.
    /// </summary>
    private string Classes =>
        $"inline-block {Fill.GetTailwindClass()} {Class} {SizeClass} {AnimationClass}";

    /// <summary>
    /// A null or unlisted size adds no width or height class, leaving sizing to Class or the
    /// surrounding styles.
    /// </summary>
    private string? SizeClass =>
        Size switch
        {
            Enums.Size.ExtraSmall => "w-2.5 h-2.5",
            Enums.Size.Small => "w-3.5 h-3.5",
            Enums.Size.Medium => "w-4 h-4",
            Enums.Size.Large => "w-4.5 h-4.5",
            Enums.Size.ExtraLarge => "w-5 h-5",

            _ => null
        };

    private string? AnimationClass => Spin ? "animate-spin" : null;

    private string GetMarkupString()
    {
        StringBuilder builder = new();

        // An IconType without an entry in Map renders an empty svg.
        foreach (string path in Paths.Map.TryGetValue(Type, out var paths) ? paths : new HashSet<string>())
        {
            builder.Append("<path ");
            // Each entry is written verbatim as the attributes of a path element, and the result
            // is emitted as unencoded markup, so entries must already be valid SVG attribute text.
            builder.Append(path);
            builder.Append(" />");
        }

        return builder.ToString();
    }
}
