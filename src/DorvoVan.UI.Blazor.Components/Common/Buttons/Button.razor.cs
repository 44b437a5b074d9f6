/*
 * Renders a styled button and hands it to an Anchor component as its ChildContent, along with the
 * Link and Target values. On each render the class string is built from computed properties keyed
 * on Size, DisplayType, Disabled, FullWidth and whether each icon is set. Mouse-down, click and
 * hover events go to handlers from the CLButtonBase base. Optional Icon components sit before and
 * after ChildContent inside a centred flex row.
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

public class Button : CLButtonBase
{
    /// <summary>
    /// Appended to every class string so colour changes fade over 200ms, whatever the size or
    /// display type.
    /// </summary>
    private const string TransitionClass = "transition duration-200";

    [Parameter]
    public IconType? PrefixIcon { get; set; }

    [Parameter]
    public IconType? SuffixIcon { get; set; }

    [Parameter]
    public bool FullWidth { get; set; }

    /// <summary>
    /// Passed to both icons as their Spin parameter, so one flag animates the prefix and suffix
    /// icons together.
    /// </summary>
    [Parameter]
    public bool AnimateIcon { get; set; }

    /// <summary>
    /// The html content of the button.
    /// </summary>
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    /// <summary>
    /// A group that evaluates to null, such as one for an unlisted Size or DisplayType, becomes an
    /// empty string and leaves a double space. Example: Medium, enabled Primary, not full width
    /// gives Class, whitespace-nowrap overflow-hidden, text-base font-semibold rounded py-1.8,
    /// pl-4, pr-4, the primary colour set, the outline reset, w-auto and the transition classes.
    /// </summary>
    private string Classes => $"{Class} {TypographyClass} {SizeClass} {PaddingLeftClass} {PaddingRightClass} {ColorClass} {FocusClass} {WidthClass} {TransitionClass}";

    private string TypographyClass => "whitespace-nowrap overflow-hidden";

    private string FocusClass => Disabled ? "outline-none focus:outline-none cursor-not-allowed" : "outline-none focus:outline-none";

    private string WidthClass => FullWidth ? "w-full" : "w-auto";

    /// <summary>
    /// Sets text size, weight, corner radius and vertical padding; horizontal padding comes from
    /// the two padding properties. A null or unlisted Size emits no size classes.
    /// </summary>
    private string? SizeClass => Size switch
    {
        Components.Enums.Size.Small => "text-base font-semibold rounded-brand-sm py-0.8",
        Components.Enums.Size.Medium => "text-base font-semibold rounded py-1.8",
        Components.Enums.Size.Large => "text-lg font-medium rounded py-2.8",
        Components.Enums.Size.ExtraLarge => "text-xl font-medium rounded py-3",
        _ => null,
    };

    /// <summary>
    /// Each enabled style carries hover and focus-ring classes, and its disabled variant drops
    /// them, so a disabled button gives no hover feedback. An unlisted DisplayType yields null, and
    /// the button gets no colour classes.
    /// </summary>
    private string? ColorClass => (DisplayType, Disabled) switch
    {
        (UI.Common.Enums.DisplayType.Primary, false) => "text-white bg-primary-400 hover:bg-primary-500 focus:ring-primary-300 focus:ring",
        (UI.Common.Enums.DisplayType.Primary, true) => "text-gray-600 bg-gray-50",
        (UI.Common.Enums.DisplayType.Secondary, false) => "text-gray-950 bg-white hover:bg-gray-50 focus:ring-primary-300 focus:ring border border-gray-200",
        (UI.Common.Enums.DisplayType.Secondary, true) => "text-gray-600 bg-gray-50 border border-gray-200",
        (UI.Common.Enums.DisplayType.Success, false) => "text-success-400 bg-success-100 hover:text-success-300 focus:ring-primary-300 focus:ring",
        (UI.Common.Enums.DisplayType.Success, true) => "text-gray-600 bg-gray-50",
        (UI.Common.Enums.DisplayType.Danger, false) => "text-white bg-danger-300 hover:bg-danger-400 focus:ring-primary-300 focus:ring",
        (UI.Common.Enums.DisplayType.Danger, true) => "text-danger-200 bg-danger-100",
        (UI.Common.Enums.DisplayType.DangerFaint, false) => "text-danger-300 border-0 hover:text-danger-400 focus:ring-danger-200 focus:ring",
        (UI.Common.Enums.DisplayType.DangerFaint, true) => "text-gray-600 border-0",
        (UI.Common.Enums.DisplayType.Warning, false) => "text-white bg-warning-300 hover:bg-warning-400 focus:ring-primary-300 focus:ring",
        (UI.Common.Enums.DisplayType.Warning, true) => "text-warning-300 bg-warning-200",
        (UI.Common.Enums.DisplayType.WarningFaint, false) => "text-warning-300 border-0 hover:text-warning-400 focus:ring-warning-200 focus:ring",
        (UI.Common.Enums.DisplayType.WarningFaint, true) => "text-warning-300 border-0",
        (UI.Common.Enums.DisplayType.Faint, false) => "text-primary-400 border-0 hover:text-primary-500 focus:ring-primary-300 focus:ring",
        (UI.Common.Enums.DisplayType.Faint, true) => "text-gray-700 border-0",
        _ => null,
    };

    /// <summary>
    /// Both icon cases return the same value, so left padding depends only on Size: pl-2 for Small,
    /// pl-4 for Medium and Large, pl-5 for ExtraLarge. Any other Size gives null.
    /// </summary>
    private string? PaddingLeftClass => (Size, PrefixIcon.HasValue) switch
    {
        (Components.Enums.Size.Small, false) => "pl-2",
        (Components.Enums.Size.Small, true) => "pl-2",
        (Components.Enums.Size.Medium, false) => "pl-4",
        (Components.Enums.Size.Medium, true) => "pl-4",
        (Components.Enums.Size.Large, false) => "pl-4",
        (Components.Enums.Size.Large, true) => "pl-4",
        (Components.Enums.Size.ExtraLarge, false) => "pl-5",
        (Components.Enums.Size.ExtraLarge, true) => "pl-5",
        _ => null,
    };

    /// <summary>
    /// The same rule applies on the right side: the SuffixIcon flag does not change the result.
    /// </summary>
    private string? PaddingRightClass => (Size, SuffixIcon.HasValue) switch
    {
        (Components.Enums.Size.Small, false) => "pr-2",
        (Components.Enums.Size.Small, true) => "pr-2",
        (Components.Enums.Size.Medium, false) => "pr-4",
        (Components.Enums.Size.Medium, true) => "pr-4",
        (Components.Enums.Size.Large, false) => "pr-4",
        (Components.Enums.Size.Large, true) => "pr-4",
        (Components.Enums.Size.ExtraLarge, false) => "pr-5",
        (Components.Enums.Size.ExtraLarge, true) => "pr-5",
        _ => null,
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed literals so Blazor's diff can match frames between renders.
        // The icon blocks keep their own numbers, so showing or hiding an icon does not shift the
        // frames after it.
        builder.OpenComponent<Common.Anchor.Anchor>(0);
        builder.AddComponentParameter(1, "Link", Link);
        builder.AddComponentParameter(2, "Target", Target);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(childBuilder =>
        {
            childBuilder.OpenElement(4, "button");
            childBuilder.AddAttribute(5, "class", Classes);
            childBuilder.AddAttribute(6, "type", ButtonType.ToDescriptionString());
            // Blazor drops a boolean attribute whose value is false, so disabled appears in the
            // markup only when Disabled is true.
            childBuilder.AddAttribute(7, "disabled", Disabled);
            childBuilder.AddAttribute(8, "form", Form);
            childBuilder.AddAttribute(9, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, OnMouseDownHandler));
            childBuilder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClickHandler));
            // When StopPropagation is true, the click does not bubble to enclosing elements;
            // OnClickHandler above still runs.
            childBuilder.AddEventStopPropagationAttribute(11, "onclick", StopPropagation);
            childBuilder.AddAttribute(12, "onmouseover", EventCallback.Factory.Create<MouseEventArgs>(this, OnHover));
            // These are added after the fixed attributes, so under Blazor's last-one-wins rule a
            // matching key in Attributes, such as class, replaces the value set above.
            childBuilder.AddMultipleAttributes(13, Attributes);
            childBuilder.OpenElement(14, "div");
            childBuilder.AddAttribute(15, "class", "flex flex-row items-center justify-center");

            // The pr-1.5 wrapper spaces the prefix icon from the content; the suffix block uses
            // pl-1.5 for the same gap on its side.
            if (PrefixIcon.HasValue)
            {
                childBuilder.OpenElement(16, "div");
                childBuilder.AddAttribute(17, "class", "flex items-center pr-1.5");
                childBuilder.OpenComponent<Common.Icon.Icon>(18);
                childBuilder.AddComponentParameter(19, "Type", PrefixIcon.Value);
                childBuilder.AddComponentParameter(20, "Size", Size);
                childBuilder.AddComponentParameter(21, "Spin", AnimateIcon);
                childBuilder.CloseComponent();
                childBuilder.CloseElement();
            }

            childBuilder.AddContent(22, ChildContent);

            if (SuffixIcon.HasValue)
            {
                childBuilder.OpenElement(23, "div");
                childBuilder.AddAttribute(24, "class", "flex items-center pl-1.5");
                childBuilder.OpenComponent<Common.Icon.Icon>(25);
                childBuilder.AddComponentParameter(26, "Type", SuffixIcon.Value);
                childBuilder.AddComponentParameter(27, "Size", Size);
                childBuilder.AddComponentParameter(28, "Spin", AnimateIcon);
                childBuilder.CloseComponent();
                childBuilder.CloseElement();
            }

            childBuilder.CloseElement();
            childBuilder.CloseElement();
        }));
        builder.CloseComponent();
    }
}
