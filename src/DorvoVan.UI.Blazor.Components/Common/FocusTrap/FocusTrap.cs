using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace DorvoVan.UI.Blazor.Components.Common.FocusTrap;

/// <summary>
/// Keeps keyboard focus inside its content while enabled: tabbing past the last focusable element
/// goes back to the first, and shift-tabbing past the first goes to the last. When it becomes
/// enabled, DefaultFocus picks what gets focus (null leaves focus where it is).
/// </summary>
public class FocusTrap : CLComponentBase
{
    [Inject]
    private IJSRuntime JsRuntime { get; set; } = null!;

    [Parameter]
    public DefaultFocus? DefaultFocus { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    private ElementReference _root;

    private bool _focusPending = true;

    private bool _wasDisabled;

    protected override void OnParametersSet()
    {
        // Focus is applied once each time the trap goes from disabled to enabled.
        if (_wasDisabled && !Disabled)
        {
            _focusPending = true;
        }

        _wasDisabled = Disabled;
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (!_focusPending || Disabled)
        {
            return;
        }

        _focusPending = false;

        switch (DefaultFocus)
        {
            case Enums.DefaultFocus.Element:
                await _root.FocusAsync();
                break;
            case Enums.DefaultFocus.FirstChild:
                await FocusFirst();
                break;
            case Enums.DefaultFocus.LastChild:
                await FocusLast();
                break;
        }
    }

    private async Task FocusFirst() => await JsRuntime.InvokeVoidAsync("focusTrap.focusFirst", _root);

    private async Task FocusLast() => await JsRuntime.InvokeVoidAsync("focusTrap.focusLast", _root);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", Class);
        builder.AddAttribute(2, "tabindex", "-1");
        builder.AddElementReferenceCapture(3, element => _root = element);

        // Reached by shift-tab from the first focusable element: focus wraps to the last one.
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "data-focus-trap-sentinel", true);
        builder.AddAttribute(6, "tabindex", Disabled ? "-1" : "0");
        builder.AddAttribute(7, "onfocus", EventCallback.Factory.Create(this, FocusLast));
        builder.CloseElement();

        builder.AddContent(8, ChildContent);

        // Reached by tab from the last focusable element: focus wraps to the first one.
        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "data-focus-trap-sentinel", true);
        builder.AddAttribute(11, "tabindex", Disabled ? "-1" : "0");
        builder.AddAttribute(12, "onfocus", EventCallback.Factory.Create(this, FocusFirst));
        builder.CloseElement();

        builder.CloseElement();
    }
}
