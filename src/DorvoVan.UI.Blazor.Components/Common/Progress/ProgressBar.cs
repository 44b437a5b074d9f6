/*
 * Draws a horizontal bar from three nested parts. An outer relative wrapper holds a track coloured
 * by BackgroundColorClass, with its height picked from Size, and the track holds a fill coloured
 * by ColorClass. In normal mode the fill's inline width is Progress percent, and width changes are
 * eased by a transition. In Indeterminate mode the fill is full width and moves by an animation
 * class instead, and Progress is ignored.
 */
using DorvoVan.UI.Blazor.Components.Enums;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Common.Progress;

public class ProgressBar : Base.CLComponentBase
{
    [Parameter]
    public string ColorClass { get; set; } = "bg-primary-400";
    [Parameter]
    public string BackgroundColorClass { get; set; } = "bg-primary-200";
    /// <summary>
    /// Used as given in the width style; for example, 42 yields "width:42%;".
    /// </summary>
    [Parameter]
    public int Progress { get; set; }
    [Parameter]
    public bool Rounded { get; set; }
    [Parameter]
    public Size Size { get; set; }
    [Parameter]
    public bool Indeterminate { get; set; }

    private string Classes => Class + " relative";

    private string BackgroundClasses => $"overflow-hidden {SizeClass} {RoundedClass} flex {BackgroundColorClass}";

    /// <summary>
    /// Only the determinate fill gets RoundedClass and the width transition; the indeterminate one
    /// relies on animate-progress.
    /// </summary>
    private string ProgressBarClasses => !Indeterminate
        ? "flex flex-col justify-center " + ColorClass + " transition-width ease-in-out duration-1500 " + RoundedClass
        : "flex flex-col justify-center " + ColorClass + " animate-progress origin-left-right";

    private string RoundedClass => !Rounded ? "rounded-none" : "rounded-lg";

    /// <summary>
    /// Any value not listed maps to h-1.5, the same height as Medium.
    /// </summary>
    private string SizeClass => Size switch
    {
        Size.ExtraSmall => "h-0.5",
        Size.Small => "h-1",
        Size.Medium => "h-1.5",
        Size.Large => "h-2",
        Size.ExtraLarge => "h-2.5",
        _ => "h-1.5"
    };

#pragma warning restore 1998
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", Classes);
        __builder.OpenElement(2, "div");
        __builder.AddAttribute(3, "class", BackgroundClasses);
        if (Indeterminate)
        {
            __builder.OpenElement(4, "div");
            __builder.AddAttribute(5, "style", "width:100%;");
            __builder.AddAttribute(6, "class", ProgressBarClasses);
            __builder.CloseElement();
        }
        else
        {
            __builder.OpenElement(7, "div");
            __builder.AddAttribute(8, "style", "width:" + Progress + "%;");
            __builder.AddAttribute(9, "class", ProgressBarClasses);
            __builder.CloseElement();
        }
        __builder.CloseElement();
        __builder.CloseElement();
    }
#pragma warning restore 1998
}
