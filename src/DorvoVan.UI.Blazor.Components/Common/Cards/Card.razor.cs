/*
 * Renders a clickable card with an optional icon, header, body, hint and cancel link. Each part's
 * CSS class string is a shared base plus a variant that depends on Disabled. When disabled, the
 * header, body, icon, cancel and hint variants all switch to text-gray-700 without hover colours,
 * and the wrapper shows a not-allowed cursor. Click and cancel events reach the parent's callbacks
 * only through HandleClick and HandleCancel, which drop them while the card is disabled.
 */
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Components.Common.Cards;

public partial class Card : CLComponentBase, IClickable, IDisabled, ICancelable
{
    [Parameter]
    public RenderFragment? Header { get; set; }

    [Parameter]
    public string? HeaderText { get; set; } = string.Empty;

    [Parameter]
    public RenderFragment? Hint { get; set; }

    [Parameter]
    public IconType? Icon { get; set; }

    private string? _iconText;
    [Parameter]
    public string? IconText
    {
        // Text longer than three characters is cut to its first three, so "ABCDE" reads as "ABC";
        // null and shorter values pass through unchanged.
        get => _iconText?.Length > 3 ? _iconText[..3] : _iconText;
        set => _iconText = value;
    }

    [Parameter]
    public bool Cancelable { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    [Parameter]
    public EventCallback<MouseEventArgs> OnClick { get; set; }

    [Parameter]
    public EventCallback<MouseEventArgs> OnCancel { get; set; }

    [Parameter]
    public string? BodyText { get; set; } = string.Empty;

    [Parameter]
    public RenderFragment? Body { get; set; }

    [Parameter]
    public bool CancelMode { get; set; }

    [Parameter]
    public bool IsLoading { get; set; }

    private const string WrapperCommonClass =
        "group flex bg-white border-gray-200 p-6 min-h-28 max-h-42 rounded border relative";

    /// <summary>
    /// The caller's Class comes first. A null Class only leaves a leading space, which the browser
    /// ignores when it splits the class list.
    /// </summary>
    private string WrapperClasses => $"{Class} {WrapperCommonClass} {WrapperDisabledClass}";

    private string WrapperDisabledClass
    {
        get
        {
            return Disabled ? "cursor-not-allowed" : "cursor-pointer";
        }
    }

    private const string HeaderCommonClass = "text-xl font-normal";

    private string HeaderClasses
    {
        get
        {
            return HeaderCommonClass + " " + HeaderDisabledClass;
        }
    }

    private string HeaderDisabledClass
    {
        get
        {
            return Disabled ? "text-gray-700" : "text-gray-950 group-hover:text-primary-400";
        }
    }

    private const string BodyCommonClass = "text-lg pt-2";

    private string BodyClasses
    {
        get
        {
            return BodyCommonClass + " " + BodyDisabledClass;
        }
    }

    private string BodyDisabledClass
    {
        get
        {
            return Disabled ? "text-gray-700" : "text-gray-900";
        }
    }

    private const string IconCommonClass =
        "flex flex-shrink-0 items-center justify-center my-auto rounded-full overflow-hidden bg-gray-100";

    private const string IconSize = "h-16 w-16";

    private string IconClasses
    {
        get
        {
            return $"{IconCommonClass} {IconSize} {IconDisabledClass}";
        }
    }

    private string IconDisabledClass
    {
        get
        {
            // These group-hover colours key off the group class in WrapperCommonClass, so hovering
            // anywhere on the card highlights the icon.
            return Disabled ? "text-gray-700" : "text-gray-800 group-hover:text-primary-400 group-hover:bg-primary-100";
        }
    }

    private const string CancelCommonClass = "text-lg pl-3 font-semibold";

    private string CancelClasses
    {
        get
        {
            return CancelCommonClass + " " + CancelDisabledClass;
        }
    }

    private string CancelDisabledClass
    {
        get
        {
            return Disabled ? "text-gray-700" : "text-danger-300 hover:text-danger-400";
        }
    }

    private const string HintCommonClass = "text-base";

    private string HintClasses
    {
        get
        {
            return HintCommonClass + " " + HintDisabledClass;
        }
    }

    private string HintDisabledClass
    {
        get
        {
            return Disabled ? "text-gray-700" : "text-primary-400";
        }
    }

    /// <summary>
    /// A disabled card swallows the click without invoking OnClick.
    /// </summary>
    private async Task HandleClick(MouseEventArgs args)
    {
        if (Disabled) return;
        await OnClick.InvokeAsync(args);
    }

    /// <summary>
    /// Cancel fires only on a card that is both enabled and Cancelable. If either check fails, the
    /// event is dropped with no notice.
    /// </summary>
    private async Task HandleCancel(MouseEventArgs args)
    {
        if (Disabled || !Cancelable) return;
        await OnCancel.InvokeAsync(args);
    }
}
