using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Enums;

namespace DorvoVan.UI.Blazor.Components.Common.Menu;

/// <summary>
/// A custom dropdown menu component built using Blazor and TailwindCss.
/// </summary>
public class Menu : CLComponentBase, IExpanded
{
    private ElementReference _menuRef;
    private bool _expanded;

    #region Injections

    [Inject]
    public required ILogger<Menu> Logger { get; set; }

    #endregion

    #region Parameters

    /// <summary>
    /// The Width of the menu drop down. (W-56 by default).
    /// </summary>
    [Parameter]
    public string Width { get; set; } = "w-56";

    /// <summary>
    /// The Expander for the dropdown menu. Clicking on the expander will toggle the Expanded property
    /// </summary>
    [Parameter] 
    public RenderFragment<bool>? Expander { get; set; }

    /// <summary>
    /// The Menu Header, typically a search box
    /// </summary>
    [Parameter] 
    public RenderFragment? Header { get; set; }

    /// <summary>
    /// The Menu Items
    /// </summary>
    [Parameter] 
    public RenderFragment? Items { get; set; }

    /// <summary>
    /// The Menu Footer
    /// </summary>
    [Parameter] 
    public RenderFragment? Footer { get; set; }

    /// <summary>
    /// The Origin of the menu. Defaults to top right.
    /// </summary>
    [Parameter]
    public Origin? Origin { get; set; }

    /// <summary>
    /// The height of the list menu.
    /// </summary>
    [Parameter]
    public string? Height { get; set; }

    /// <summary>
    /// Open the menu above the expander. Defaults to open below.
    /// </summary>
    [Parameter]
    public bool OpenAbove { get; set; }

    /// <summary>
    /// The CSS class used to offset the <see cref="Menu" />'s position above/below the <see cref="Expander" />. (ex. `mb-2` to move <see cref="Menu" /> 0.5rem above the <see cref="Expander" />, ex. `mt-2` to move <see cref="Menu" /> 0.5rem below the <see cref="Expander" />) If this is not set, <see cref="Menu" /> will have 0.375rem of margin by default.
    /// </summary>
    [Parameter] 
    public string? MenuWrapperOffsetClass { get; set; }

    /// <summary>
    /// Occurs when the dropdown is expanded or closed.
    /// </summary>
    [Parameter]
    public EventCallback<bool> ExpandedChanged { get; set; }

    /// <summary>
    /// Gets or sets whether the dropdown menu should be expanded.
    /// </summary>
    [Parameter]
    public bool Expanded
    {
        get => _expanded;
        set
        {
            if (_expanded != value)
            {
                // A parameter setter cannot await, so the change is dispatched to the renderer. It
                // runs only when the value differs, so matching values from the parent do not
                // re-trigger Expand or Hide.
                _ = InvokeAsync(async () =>
                {
                    if (value)
                    {
                        await Expand();
                    }
                    else
                    {
                        await Hide();
                    }
                });
            }
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Will expand the menu if it is currently collapsed and will collapse the menu if it is currently expanded.
    /// </summary>
    public async Task ToggleExpand()
    {
        if (!_expanded)
        {
            await Expand();
        }
        else
        {
            await Hide();
        }
    }
    
    /// <summary>
    /// Collapses the dropdown menu.
    /// </summary>
    public async Task Hide()
    {
        // The field is updated before notifying the parent, so a two-way binding echoing false
        // back hits the equality check in the setter and does nothing.
        _expanded = false;
        await InvokeAsync(StateHasChanged);
        await ExpandedChanged.InvokeAsync(_expanded);
    }

    #endregion

    #region Private Helpers

    /// <summary>
    /// Expand the dropdown menu.
    /// </summary>
    private async Task Expand()
    {
        // State is set and rendered first so the menu element exists before focus is requested.
        // Focusing is what lets the later blur close the menu.
        _expanded = true;
        await InvokeAsync(StateHasChanged);
        // add a wait in between here to allow the menu markup to be 
        // re-added to the dom before trying to set focus to it
        await Task.Delay(10);
        await FocusAsync();
        await ExpandedChanged.InvokeAsync(_expanded);
    }

    /// <summary>
    /// Focus failures are logged and swallowed, so an interop error never stops ExpandedChanged
    /// from firing in Expand.
    /// </summary>
    private async Task FocusAsync()
    {
        try
        {
            await _menuRef.FocusAsync();
        }
        catch (Exception e)
        {
            // occurs due to a JavaScript error, but has no effect on the code itself.
            Logger.LogError("Javascript Error {Message}", e.Message);
        }
    }

    #endregion

    #region Styling

    #region Menu Drop Down

    private string MenuWrapperClasses => $"absolute z-50 space-y-2 border rounded shadow-lg bg-white overflow-y-auto {Attributes.FadeInAnimation[AnimationDuration.Short]} {Width} {Height} {MenuWrapperPaddingClass} {MenuWrapperOriginClass} {MenuWrapperLocationClass}";

    private string MenuWrapperOriginClass => Origin switch
    {
        Enums.Origin.Right => "origin-top-right right-0",
        Enums.Origin.Left => "origin-top-left left-0",
        _ => "origin-top-right right-0"
    };

    /// <summary>
    /// With no offset class a default 1.5 margin is used on the side facing the expander; a
    /// supplied class replaces it.
    /// </summary>
    private string MenuWrapperLocationClass => OpenAbove switch
    {
        false when MenuWrapperOffsetClass == null => "top-full mt-1.5",
        false when MenuWrapperOffsetClass != null => "top-full " + MenuWrapperOffsetClass,
        true when MenuWrapperOffsetClass == null => "bottom-full mb-1.5",
        _ => "bottom-full " + MenuWrapperOffsetClass
    };

    private string TransitionClasses => "transition duration-200 ease-out absolute " + MenuWrapperLocationClass + " " + MenuWrapperOriginClass;

    /// <summary>
    /// Padding goes only on the ends not occupied by a header or footer. With both present, no
    /// padding class is added.
    /// </summary>
    private string? MenuWrapperPaddingClass =>
        (Header is null) switch
        {
            true when Footer is null => "first:pt-2 last:pb-2",
            true => "first:pt-2",
            _ when Footer is null => "last:pb-2",
            _ => null
        };

    #endregion

    #endregion

    #region OnRender

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // The menu cascades itself so child content can reach it, for example to call Hide or
        // ToggleExpand.
        __builder.OpenComponent<CascadingValue<Menu>>(0);
        __builder.AddComponentParameter(1, "Value", this);
        __builder.AddComponentParameter(2, "ChildContent", (RenderFragment)((__builder2) => {
            __builder2.OpenElement(3, "div");
            // Losing focus from the wrapper closes the menu. It needs tabindex -1 to be focusable
            // at all.
            __builder2.AddAttribute(4, "onblur", 
                EventCallback.Factory.Create<FocusEventArgs>(this, Hide));
            __builder2.AddAttribute(5, "class", "inline-block text-left " + Class);
            __builder2.AddAttribute(6, "tabindex", "-1");
            __builder2.AddAttribute(7, "aria-haspopup", "true");
            __builder2.AddAttribute(8, "aria-expanded", _expanded);
            __builder2.AddElementReferenceCapture(9, 
                (__value) => {
                    _menuRef = __value;
                });
            // Expander is required here. A null Expander throws during render.
            __builder2.AddContent(10, Expander!(_expanded));
            __builder2.AddMarkupContent(11, "\n\n        ");

            __builder2.OpenElement(12, "div");
            __builder2.AddAttribute(13, "class", "relative");

            if (_expanded)
            {
                __builder2.OpenElement(14, "div");
                __builder2.AddAttribute(15, "class", MenuWrapperClasses);
                __builder2.AddAttribute(16, "role", "menu");
                __builder2.AddAttribute(17, "aria-orientation", "vertical");
                // Mouse-down inside the dropdown has its default prevented, so clicking items does
                // not move focus off the wrapper and trigger the blur that would hide the menu
                // before the click lands.
                __builder2.AddAttribute(18, "onmousedown", 
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => { }));
                __builder2.AddEventPreventDefaultAttribute(19, "onmousedown", true);
                __builder2.AddContent(20, Header);
                __builder2.AddMarkupContent(21, "\n                    ");
                __builder2.AddContent(22, Items);
                __builder2.AddMarkupContent(23, "\n                    ");
                __builder2.AddContent(24, Footer);
                __builder2.CloseElement();
            }

            __builder2.CloseElement();
            __builder2.CloseElement();
        }));
        __builder.CloseComponent();
    }

    #endregion
}
