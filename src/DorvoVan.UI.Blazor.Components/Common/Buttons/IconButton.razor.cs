/*
 * Renders a square button holding one Icon component, handed to an Anchor component as
 * ChildContent with Link and Target. Style first folds DisplayType into one of five supported
 * styles. Wrapper background, focus ring, cursor and icon colour classes are then picked from that
 * folded value together with Disabled, Active and DisableBackground. The icon colour switches run
 * on every render and throw NotImplementedException for any style outside the five.
 */
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Components.Common.Buttons;

public class IconButton : CLButtonBase
{
    private const string WrapperCommonClass = "flex flex-row items-center justify-center rounded outline-none focus:outline-none group";
    private const string WrapperTransitionClass = "transition duration-200";
    private const string IconTransitionClass = "transition duration-200";

    [Parameter]
    public IconType Icon { get; set; }

    [Parameter]
    public string? ViewBox { get; set; }

    [Parameter]
    public string? IconClass { get; set; }

    /// <summary>
    /// A null Size renders the icon at ExtraLarge, while WrapperSpacingClass falls back to the
    /// Medium background box w-8.5 h-8.5 for the same null.
    /// </summary>
    private Size IconSize => (Size ?? Components.Enums.Size.ExtraLarge);

    private string WrapperClasses => $"{Class} {WrapperSpacingClass} {WrapperColorClass} {FocusClasses} {WrapperCommonClass} {WrapperTransitionClass} {WrapperCursorClass}";

    /// <summary>
    /// A disabled button gets no focus ring. Otherwise the ring colour follows the folded Style;
    /// for example, Caramel folds to Warning and gets focus:ring-warning-300.
    /// </summary>
    private string? FocusClasses => Disabled ? null : $"focus:ring {FocusColorClass}";

    private string FocusColorClass => Style switch
    {
        UI.Common.Enums.DisplayType.Danger => "focus:ring-danger-200",
        UI.Common.Enums.DisplayType.Warning => "focus:ring-warning-300",
        _ => "focus:ring-primary-300",
    };

    /// <summary>
    /// The style drawn for DisplayType: the colour types the warning asides pass are drawn as the
    /// nearest of the five styles (the grey Silver as Faint, Constrast as the bordered Secondary,
    /// the amber Caramel as Warning).
    /// </summary>
    private DisplayType? Style => DisplayType switch
    {
        UI.Common.Enums.DisplayType.Silver => UI.Common.Enums.DisplayType.Faint,
        UI.Common.Enums.DisplayType.Constrast => UI.Common.Enums.DisplayType.Secondary,
        UI.Common.Enums.DisplayType.Caramel => UI.Common.Enums.DisplayType.Warning,
        _ => DisplayType,
    };

    /// <summary>
    /// Only Primary, Warning, Danger, Secondary and Faint are supported (after Style); any other
    /// DisplayType throws while rendering, unless DisableBackground skips this switch.
    /// </summary>
    private string? WrapperColorClass => DisableBackground ? null : (Style, Disabled) switch
    {
        (UI.Common.Enums.DisplayType.Primary, false) => "bg-primary-100 hover:bg-primary-200",
        (UI.Common.Enums.DisplayType.Primary, true) => string.Empty,
        (UI.Common.Enums.DisplayType.Warning, false) => "bg-warning-100 hover:bg-warning-200",
        (UI.Common.Enums.DisplayType.Warning, true) => string.Empty,
        (UI.Common.Enums.DisplayType.Danger, false) => "bg-danger-100 hover:bg-danger-200",
        (UI.Common.Enums.DisplayType.Danger, true) => string.Empty,
        (UI.Common.Enums.DisplayType.Secondary, false) => "bg-white hover:bg-gray-50 border border-gray-200",
        (UI.Common.Enums.DisplayType.Secondary, true) => string.Empty,
        (UI.Common.Enums.DisplayType.Faint, false) => "hover:bg-primary-200",
        (UI.Common.Enums.DisplayType.Faint, true) => string.Empty,
        _ => throw new NotImplementedException($"Unsupported display type: '{DisplayType}'."),
    };

    /// <summary>
    /// The Active arms return the same values as the wildcard arms, so the cursor depends only on
    /// Disabled.
    /// </summary>
    private string WrapperCursorClass => (Active, Disabled) switch
    {
        (true, true) => "cursor-not-allowed",
        (true, false) => "cursor-pointer",
        (_, true) => "cursor-not-allowed",
        (_, false) => "cursor-pointer",
    };

    /// <summary>
    /// With DisableBackground the box is only the icon's footprint; with a background it grows to
    /// leave a coloured margin. For example, Medium goes from w-5 h-5 to w-8.5 h-8.5. An unlisted
    /// or null Size gets w-8.5 h-8.5 whatever DisableBackground is.
    /// </summary>
    private string WrapperSpacingClass => (Size, DisableBackground) switch
    {
        (Components.Enums.Size.ExtraSmall, true) => "w-4 h-4",
        (Components.Enums.Size.ExtraSmall, false) => "w-7 h-7",

        (Components.Enums.Size.Small, true) => "w-4.5 h-4.5",
        (Components.Enums.Size.Small, false) => "w-8 h-8",

        (Components.Enums.Size.Medium, true) => "w-5 h-5",
        (Components.Enums.Size.Medium, false) => "w-8.5 h-8.5",

        (Components.Enums.Size.Large, true) => "w-5.5 h-5.5",
        (Components.Enums.Size.Large, false) => "w-9 h-9",

        (Components.Enums.Size.ExtraLarge, true) => "w-6 h-6",
        (Components.Enums.Size.ExtraLarge, false) => "w-10 h-10",

        _ => "w-8.5 h-8.5",
    };

    /// <summary>
    /// The caller's IconClass comes last, after the colour and transition classes.
    /// </summary>
    private string IconClasses => $"{IconColorClass} {IconTransitionClass} {IconClass}";

    /// <summary>
    /// Disabled takes precedence, so a disabled button uses IconDisabledColorClass whatever Active
    /// is.
    /// </summary>
    private string IconColorClass => Disabled ? IconDisabledColorClass : IconBaseColorClass;

    /// <summary>
    /// Active buttons get a fixed colour with no hover classes. Faint uses group-hover, tied to the
    /// group class on the wrapper, so hovering anywhere on the button recolours the icon.
    /// DisableBackground does not skip this switch, so an unsupported style throws here on every
    /// enabled render.
    /// </summary>
    private string IconBaseColorClass => (Style, Active) switch
    {
        (UI.Common.Enums.DisplayType.Primary, false) => "text-primary-400 hover:text-primary-500",
        (UI.Common.Enums.DisplayType.Primary, true) => "text-gray-700",
        (UI.Common.Enums.DisplayType.Warning, false) => "text-warning-400 hover:text-warning-500",
        (UI.Common.Enums.DisplayType.Warning, true) => "text-warning-300",
        (UI.Common.Enums.DisplayType.Danger, false) => "text-danger-400 hover:text-danger-500",
        (UI.Common.Enums.DisplayType.Danger, true) => "text-danger-200",
        (UI.Common.Enums.DisplayType.Secondary, false) => "text-gray-700",
        (UI.Common.Enums.DisplayType.Secondary, true) => "text-gray-950",
        (UI.Common.Enums.DisplayType.Faint, false) => "text-gray-600 group-hover:text-primary-400",
        (UI.Common.Enums.DisplayType.Faint, true) => "text-gray-900",
        _ => throw new NotImplementedException($"Unsupported display type: '{DisplayType}'."),
    };

    /// <summary>
    /// This accepts the same five styles as IconBaseColorClass and throws for any other; it is
    /// evaluated only when Disabled is true.
    /// </summary>
    private string IconDisabledColorClass => Style switch
    {
        UI.Common.Enums.DisplayType.Primary => "text-gray-700",
        UI.Common.Enums.DisplayType.Warning => "text-warning-300",
        UI.Common.Enums.DisplayType.Danger => "text-danger-200",
        UI.Common.Enums.DisplayType.Secondary => "text-gray-200",
        UI.Common.Enums.DisplayType.Faint => "text-gray-200",
        _ => throw new NotImplementedException($"Unsupported display type: '{DisplayType}'."),
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Common.Anchor.Anchor>(0);
        builder.AddComponentParameter(1, "Link", Link);
        builder.AddComponentParameter(2, "Target", Target);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(childBuilder =>
        {
            childBuilder.OpenElement(4, "button");
            childBuilder.AddAttribute(5, "class", WrapperClasses);
            childBuilder.AddAttribute(6, "type", ButtonType.ToDescriptionString());
            childBuilder.AddAttribute(7, "disabled", Disabled);
            childBuilder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClickHandler));
            // Only click is wired here; no mouse-down or hover handlers and no Attributes are
            // added, unlike Button.
            childBuilder.AddEventStopPropagationAttribute(9, "onclick", StopPropagation);
            childBuilder.OpenComponent<Common.Icon.Icon>(10);
            childBuilder.AddComponentParameter(11, "Class", IconClasses);
            childBuilder.AddComponentParameter(12, "Type", Icon);
            // IconSize is never null, so the icon always gets a concrete size even when Size is
            // unset.
            childBuilder.AddComponentParameter(13, "Size", (Size?)IconSize);
            childBuilder.AddComponentParameter(14, "ViewBox", ViewBox);
            childBuilder.CloseComponent();
            childBuilder.CloseElement();
        }));
        builder.CloseComponent();
    }
}
