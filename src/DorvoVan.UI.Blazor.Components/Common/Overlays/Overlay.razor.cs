/*
 * Renders an overlay that fills its area, with a tinted background and centred child content, and
 * hides itself on outside clicks when AutoClose is set. Visibility goes through the Visible
 * setter. Showing takes effect at once. Hiding a non-transparent overlay first flags the fade-out,
 * waits for the animation duration, and only then clears the state and raises VisibleChanged.
 * BuildRenderTree reads that state and the derived class strings on each render, and emits nothing
 * while hidden.
 */
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Components.Common.Overlays;

public class Overlay : Base.CLOverlayBase
{
    [Parameter]
    public bool AutoClose { get; set; } = true;

    [Parameter]
    public string BackgroundClass { get; set; } = "bg-gray-950/30";

    [Parameter]
    public AnimationDuration AnimationDuration { get; set; } = AnimationDuration.Medium;

    private bool _closeAnimation;

    [Parameter]
    public override bool Visible
    {
        get => _visible;
        set
        {
            // Assigning the current value returns here without touching the animation flag or
            // raising VisibleChanged.
            if (_visible == value)
            {
                return;
            }

            if (value == false)
            {
                if (!Transparent)
                {
                    // The overlay stays rendered with the fade-out classes during the delay, and
                    // _visible changes only after the wait, inside InvokeAsync so the update and
                    // callback run on the component's dispatcher.
                    _closeAnimation = true;

                    InvokeAsync(async () =>
                    {
                        await Task.Delay((int)AnimationDuration);

                        _visible = value;
                        await VisibleChanged.InvokeAsync(_visible);
                    });
                    return;
                }

                // A transparent overlay has no background to fade, so it hides immediately.
                _closeAnimation = false;

                _visible = value;
                VisibleChanged.InvokeAsync(_visible);
                return;
            }

            _closeAnimation = false;

            _visible = value;
            VisibleChanged.InvokeAsync(_visible);
        }
    }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public bool Transparent { get; set; }

    private void HandleClick(MouseEventArgs args)
    {
        if (AutoClose)
        {
            // Assigning the property rather than _visible keeps the close animation and the
            // VisibleChanged notification.
            Visible = false;
        }

        OnClick.InvokeAsync(args);
    }

    private const string WrapperTransitionClass = "transition duration-200";

    private const string WrapperCommonClass = "top-0 left-0 right-0 bottom-0 m-0 w-full overflow-hidden flex items-center justify-center";

    private const string BackgroundCommonClass = "absolute inset-0";

    private string WrapperClasses => $"{Class} {WrapperCommonClass} {PositionClass} {ZIndex} {WrapperTransitionClass}";

    private string BackgroundClasses => $"{BackgroundCommonClass} {BackgroundOpacityClass} {ShowAnimation} {CloseAnimation}";

    private string? BackgroundOpacityClass => Transparent ? null : BackgroundClass;

    private string ShowAnimation => Attributes.FadeInAnimation[AnimationDuration];

    /// <summary>
    /// opacity-0 keeps the background hidden once the fade-out finishes, until the delayed state
    /// change removes the markup.
    /// </summary>
    private string? CloseAnimation => !_closeAnimation ? null : Attributes.FadeOutAnimation[AnimationDuration] + " opacity-0";

    private const string ContentCommonClass = "relative";

    private string ContentClasses => ContentCommonClass + " ";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!Visible)
        {
            return;
        }

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", WrapperClasses);
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClick));
        // Clicks handled by the overlay do not bubble on to parent elements.
        builder.AddEventStopPropagationAttribute(3, "onclick", true);

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", BackgroundClasses);
        builder.CloseElement();

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", ContentClasses);
        // Stopping propagation here keeps clicks inside the content from reaching the wrapper, so
        // only clicks on the surrounding area run HandleClick.
        builder.AddEventStopPropagationAttribute(9, "onclick", true);
        builder.AddContent(10, ChildContent);
        builder.CloseElement();

        builder.CloseElement();
    }
}
