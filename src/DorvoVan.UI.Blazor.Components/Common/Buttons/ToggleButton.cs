/*
 * A button that flips a toggled state on each click, shows an extra Icon before its content while
 * toggled, and reports every new state through OnToggle. The state lives in the Toggled parameter
 * itself, read and written through the _toggled property. It is seeded once from Initial or
 * Toggled when the component initializes. Classes come from the disabled flag first, and otherwise
 * from the display type paired with the toggled state.
 */
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Components.Common.Buttons;

public class ToggleButton : CLComponentBase, IDisplayType, IToggled<string>, IDisabled
{
    [Parameter]
    public string HtmlTag { get; set; } = "button";

    [Parameter]
    public DisplayType? DisplayType { get; set; } = null;

    [Parameter]
    public ButtonType ButtonType { get; set; }

    [Parameter]
    public bool Initial { get; set; } = false;

    [Parameter]
    public bool Disabled { get; set; } = false;

    [Parameter]
    public RenderFragment? ChildContent { get; set; } = null;

    [Parameter]
    public EventCallback<ToggleEvent<string>> OnToggle { get; set; } = EventCallback<ToggleEvent<string>>.Empty;

    [Parameter]
    public bool Toggled { get; set; } = false;

    private const string CommonClass = "py-0.5 px-2 rounded outline-none focus:outline-none";

    private const string TypographyClass = "whitespace-nowrap overflow-hidden text-base font-normal";

    private string Classes => $"{Class} {CommonClass} {TypographyClass} {ButtonStateClasses}";

    /// <summary>
    /// Disabled replaces the color and focus-ring classes entirely, so DisplayType has no visual
    /// effect while the button is disabled.
    /// </summary>
    private string ButtonStateClasses => Disabled
        ? "text-gray-600 bg-gray-200 focus:ring-0 cursor-not-allowed"
        : $"{ActiveTextColorClasses} focus:ring ring-primary-300";

    /// <summary>
    /// Untoggled buttons share one gray style whatever their display type. A null DisplayType on a
    /// toggled button yields no color classes.
    /// </summary>
    private string? ActiveTextColorClasses => (DisplayType, Toggled) switch
    {
        (UI.Common.Enums.DisplayType.Primary, true) => "text-primary-400 bg-primary-200",
        (UI.Common.Enums.DisplayType.Secondary, true) => "text-gray-950 bg-gray-300",
        (UI.Common.Enums.DisplayType.Success, true) => "text-success-300 bg-success-100",
        (UI.Common.Enums.DisplayType.Danger, true) => "text-danger-300 bg-danger-100",
        (UI.Common.Enums.DisplayType.Warning, true) => "text-warning-300 bg-warning-200",
        (_, false) => "text-gray-800 bg-gray-100",
        _ => null
    };

    private bool _toggled
    {
        get => Toggled;
        set => Toggled = value;
    }

    /// <summary>
    /// Clicks on a disabled button are ignored here as well as by the disabled attribute, so
    /// OnToggle does not fire for them. Example: with Toggled false, a click sets the state to
    /// true, the event carries Toggled = true, and the icon appears on the next render.
    /// </summary>
    private async Task Toggle()
    {
        if (Disabled)
        {
            return;
        }

        _toggled = !_toggled;
        await OnToggle.InvokeAsync(new ToggleEvent<string>
        {
            Toggled = _toggled
        });
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();
        // Setting either flag to true starts the button in the toggled state.
        _toggled = Initial || Toggled;
    }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        #pragma warning disable 1998
        __builder.OpenElement(0, "button");
        __builder.AddAttribute(1, "class", Classes);
        __builder.AddAttribute(2, "type", ButtonType.ToDescriptionString());
        // Blazor omits a boolean attribute whose value is false, so the disabled attribute appears
        // only when Disabled is true.
        __builder.AddAttribute(3, "disabled", Disabled);
        __builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Toggle));
        __builder.OpenElement(5, "div");
        __builder.AddAttribute(6, "class", "flex flex-row items-center justify-center");
        if (_toggled)
        {
            __builder.OpenElement(7, "div");
            __builder.AddAttribute(8, "class", "pr-1");
            __builder.OpenComponent<Icon.Icon>(9);
            __builder.AddAttribute(10, "Type", IconType.UISideBarHide);
            __builder.AddAttribute(11, "Size", Enums.Size.Medium);
            __builder.CloseComponent();
            __builder.CloseElement();
        }
        __builder.AddContent(12, ChildContent);
        __builder.CloseElement();
        __builder.CloseElement();
        #pragma warning restore 1998
    }
}
