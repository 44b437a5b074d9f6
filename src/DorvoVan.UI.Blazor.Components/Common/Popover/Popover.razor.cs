/*
 * Renders a floating panel and an Overlay while Open is true, placing the panel by Placement and
 * animating it in and out. Opening sets the backing field at once and raises OpenChanged. Closing
 * runs ClosePopover. It first switches on the scale-out class and waits 450 ms for it to play.
 * Then it clears the flag, sets the field to false and raises OpenChanged. The Open setter and the
 * Overlay click both reach ClosePopover, so each path gives the same fade before the panel leaves
 * the render tree.
 */
using DorvoVan.UI.Blazor.Components.Common.Overlays;
using DorvoVan.UI.Blazor.Components.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Components.Common.Popover;
public class Popover : global::DorvoVan.UI.Blazor.Components.Base.CLComponentBase
{
    private bool _open;
    /// <summary>
    /// Setting the current value does nothing. Setting false does not change the field here; it
    /// flips only after ClosePopover's delay. During that 450 ms _open is still true, so setting
    /// true again returns early.
    /// </summary>
    [Parameter]
    public bool Open
    {
        get => _open;
        set
        {
            if (_open == value) return;
            if (value) OpenPopover();
            else InvokeAsync(ClosePopover);
            InvokeAsync(StateHasChanged);
        }
    }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }
    [Parameter]
    public EventCallback<bool> OpenChanged { get; set; }
    [Parameter]
    public Placement? Placement { get; set; }
    [Parameter]
    public string? Style { get; set; }
    /// <summary>
    /// True only during ClosePopover's delay, which turns CloseAnimationClass on while Open still
    /// keeps the panel rendered.
    /// </summary>
    private bool _closeAnimation;
    private void OpenPopover()
    {
        _open = true;
        OpenChanged.InvokeAsync(_open);
    }
    private async Task ClosePopover()
    {
        _closeAnimation = true;
        //Wait for fade out animation to proceed
        await Task.Delay(450);
        _closeAnimation = false;
        _open = false;
        await OpenChanged.InvokeAsync(_open);
    }
    #region Style
    private string WrapperClass => $"{Class} {WrapperBaseClass} {PlacementBaseClass} {PlacementClass} {ShowAnimationClass} {CloseAnimationClass}";
    private string WrapperBaseClass => $"flex flex-col bg-white shadow-lg rounded z-20 border border-gray-200 w-80 p-6";
    private string PlacementBaseClass => $"absolute transform right-0";
    /// <summary>
    /// Null or any unlisted value falls to the last arm. For example, Top gives "absolute transform
    /// right-0 bottom-full mb-1.5" once joined with PlacementBaseClass.
    /// </summary>
    private string PlacementClass => Placement switch
    {
        Enums.Placement.Left => "right-full top-1/2 -translate-y-2/4 mr-3",
        Enums.Placement.Right => "left-full top-1/2 -translate-y-2/4 ml-3",
        Enums.Placement.Top => "bottom-full mb-1.5",
        Enums.Placement.Bottom => "top-full mt-1.5",
        Enums.Placement.TopLeft => "bottom-full right-0 mb-1.5 -mr-1",
        Enums.Placement.TopRight => "bottom-full left-0 mb-1.5 -ml-3",
        Enums.Placement.BottomRight => "top-full left-0 mt-1.5 -ml-2",
        Enums.Placement.BottomLeft => "top-full right-0 mt-1.5 -mr-2",
        _ => "mt-1.5 top-full"
    };
    private string ShowAnimationClass => $"transform {Attributes.ScaleInAnimation[AnimationDuration.Medium]}";
    private string? CloseAnimationClass => !_closeAnimation
        ? null
        : $"transform {Attributes.ScaleOutAnimation[AnimationDuration.Medium]}";
    #endregion

#pragma warning restore 1998
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
#pragma warning restore 1998
        if (Open)
        {
#pragma warning restore 1998
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", WrapperClass);
            __builder.AddAttribute(2, "style", Style);
            // Clicks inside the panel stop here, so they do not bubble out to handlers around it.
            __builder.AddEventStopPropagationAttribute(3, "onclick", true);
            __builder.AddContent(4, ChildContent);
            __builder.CloseElement();
            __builder.OpenComponent<Overlay>(5);
            __builder.AddComponentParameter(6, "Visible", Open);
            __builder.AddComponentParameter(7, "Transparent", true);
            __builder.AddComponentParameter(8, "Class", "cursor-default");
            __builder.AddComponentParameter(9, "Absolute", false);
            // A click reported by the Overlay runs the same ClosePopover path as setting Open to
            // false.
            __builder.AddComponentParameter(10, "OnClick", EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new Func<Task>(ClosePopover)));
            __builder.CloseComponent();
        }
    }
#pragma warning restore 1998
}
