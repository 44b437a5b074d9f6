/*
 * Clickable alert card with a header row, an optional icon, header text, optional body text and a
 * trailing chevron. DisplayType picks the border, background and text colours, and a null
 * DisplayType leaves them out. A click anywhere on the card goes through OnClickHandler, which
 * calls OnClick unless Disabled is set. Disabled also switches the cursor class.
 */
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Components.Common.Alert;

public class ActionAlert : CLComponentBase, IDisplayType, IClickable, IDisabled
{
    [Parameter]
    public DisplayType? DisplayType { get; set; }

    [Parameter]
    public IconType? Icon { get; set; }

    [Parameter]
    public string HeaderText { get; set; } = string.Empty;

    [Parameter]
    public string? BodyText { get; set; }

    [Parameter]
    public EventCallback<MouseEventArgs> OnClick { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    [Parameter]
    public string? HeaderTextClass { get; set; }

    /// <summary>
    /// A null or unlisted DisplayType yields null, which interpolates as an empty string. The card
    /// then has no colour classes.
    /// </summary>
    private string? WrapperClass =>
        DisplayType switch
        {
            UI.Common.Enums.DisplayType.Primary => "border-primary-300 bg-primary-100 hover:border-primary-400 group",
            UI.Common.Enums.DisplayType.Utility => "border-gray-300 bg-gray-50 hover:border-gray-600 hover:text-gray-950",
            UI.Common.Enums.DisplayType.Success => "border-success-200 bg-success-100 hover:border-success-300 hover:text-success-400",
            UI.Common.Enums.DisplayType.Danger => "border-danger-200 bg-danger-100 hover:border-danger-300 hover:text-danger-300",
            UI.Common.Enums.DisplayType.Warning => "border-warning-300 bg-warning-100 hover:border-warning-400 hover:text-warning-400",
            _ => null
        };

    /// <summary>
    /// A custom HeaderTextClass replaces the default colour and adds the matching group-hover
    /// colour. Group-hover classes take effect only under an element with the group class, and only
    /// the Primary wrapper has it.
    /// </summary>
    private string HeaderClass
    {
        get
        {
            if (!string.IsNullOrEmpty(HeaderTextClass))
                return $"flex {HeaderTextClass} {HeaderTextHoverClass}";

            return $"flex {HeaderTextColorClass} ";
        }
    }

    /// <summary>
    /// This only changes the cursor. Clicks still reach OnClickHandler, which does its own Disabled
    /// check.
    /// </summary>
    private string CursorEnabledClass => Disabled ? "cursor-default" : "cursor-pointer";

    private string? HeaderTextColorClass =>
        DisplayType switch
        {
            UI.Common.Enums.DisplayType.Primary => "text-primary-400",
            UI.Common.Enums.DisplayType.Utility => "text-gray-950",
            UI.Common.Enums.DisplayType.Success => "text-success-400",
            UI.Common.Enums.DisplayType.Danger => "text-danger-300",
            UI.Common.Enums.DisplayType.Warning => "text-warning-400",
            _ => null
        };

    private string? HeaderTextHoverClass =>
        DisplayType switch
        {
            UI.Common.Enums.DisplayType.Primary => "group-hover:text-primary-400",
            UI.Common.Enums.DisplayType.Utility => "group-hover:text-gray-950",
            UI.Common.Enums.DisplayType.Success => "group-hover:text-success-400",
            UI.Common.Enums.DisplayType.Danger => "group-hover:text-danger-300",
            UI.Common.Enums.DisplayType.Warning => "group-hover:text-warning-400",
            _ => null
        };

    /// <summary>
    /// Returning early while Disabled means a disabled card swallows clicks silently instead of
    /// calling OnClick.
    /// </summary>
    protected async Task OnClickHandler(MouseEventArgs ev)
    {
        if (Disabled)
            return;

        await OnClick.InvokeAsync(ev);
    }

    /// <summary>
    /// Sequence numbers are fixed per source position so Blazor can diff renders. The conditional
    /// icon and body blocks keep their own numbers whether or not they are emitted.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", $"border-solid border rounded px-6 py-5.5 {WrapperClass} {CursorEnabledClass}");
        // Creating the callback with this as receiver makes the component re-render after the
        // handler finishes.
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClickHandler));

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", HeaderClass);

        // The leading icon appears only when Icon is set, and it is always drawn ExtraLarge.
        if (Icon is not null)
        {
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "flex pr-2 select-none");
            builder.OpenComponent<Icon.Icon>(7);
            builder.AddComponentParameter(8, "Type", Icon.Value);
            builder.AddComponentParameter(9, "Size", Enums.Size.ExtraLarge);
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "w-full flex flex-wrap");

        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "text-md sm:text-xl font-semibold mr-2");
        builder.AddContent(14, HeaderText);
        builder.CloseElement();

        // A null BodyText omits the body div entirely. An empty string still renders an empty div.
        if (BodyText is not null)
        {
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "text-base sm:text-lg font-normal text-gray-900 break-words");
            builder.AddContent(17, BodyText);
            builder.CloseElement();
        }

        builder.CloseElement();

        builder.OpenElement(19, "div");
        // The chevron always takes the DisplayType header colour, even when a custom
        // HeaderTextClass is given.
        builder.AddAttribute(20, "class", $"flex select-none {HeaderTextColorClass}");
        builder.OpenComponent<Icon.Icon>(21);
        builder.AddComponentParameter(22, "Type", IconType.ChevronRight);
        builder.AddComponentParameter(23, "Size", Enums.Size.ExtraLarge);
        builder.CloseComponent();
        builder.CloseElement();

        // Closes the header row first and then the outer card div opened at the start.
        builder.CloseElement();
        builder.CloseElement();
    }
}
