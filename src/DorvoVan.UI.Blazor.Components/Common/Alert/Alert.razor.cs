/*
 * Collapsible alert with an optional header row and a body region. Each click on the wrapper calls
 * OnClick. When Expandable is set, the click also flips Expanded, and the body switches between
 * max-h-0 and max-h-80, a change that also rotates the chevron. Two private flags remember which
 * way the last toggle went, so the matching expand or collapse animation class is applied. Size
 * picks the padding, the text sizes and the icon size, and DisplayType picks the colours.
 */
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Components.Common.Alert;

public class Alert : CLComponentBase, IDisplayType, ISize, IExpanded
{
    /// <summary>
    /// Both flags stay false until the first toggle, so the initial render, expanded or not,
    /// carries no animation class.
    /// </summary>
    private bool _animatedIn;
    private bool _animatedOut;

    [Parameter]
    public Enums.Size? Size { get; set; } = Enums.Size.Large;

    [Parameter]
    public DisplayType? DisplayType { get; set; }

    [Parameter]
    public DisplayType? IconDisplayType { get; set; }

    [Parameter]
    public IconType? Icon { get; set; }

    [Parameter]
    public string HeaderText { get; set; } = string.Empty;

    [Parameter]
    public string? BodyText { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public bool Expanded { get; set; }

    [Parameter]
    public bool Expandable { get; set; } = true;

    [Parameter]
    public bool HideHeader { get; set; }

    [Parameter]
    public EventCallback OnClick { get; set; }

    /// <summary>
    /// The chevron shows only when there is body content to reveal.
    /// </summary>
    private bool ShowExpandIcon => Expandable && (BodyText is not null || ChildContent is not null);

    private string WrapperClass => $"border-solid border rounded {Class} {WrapperCursorClass} {WrapperColorClass} {WrapperSizeClass}";
    private string WrapperCursorClass => Expandable ? "cursor-pointer" : "cursor-default";

    /// <summary>
    /// Lookup table for the leading icon colour, used through GetIconColorClass.
    /// </summary>
    private readonly Dictionary<DisplayType, string> _iconColorByDisplayType = new()
    {
        { UI.Common.Enums.DisplayType.Primary, "text-primary-400" },
        { UI.Common.Enums.DisplayType.Utility, "text-gray-700" },
        { UI.Common.Enums.DisplayType.Success, "text-success-400" },
        { UI.Common.Enums.DisplayType.Danger, "text-danger-300" },
        { UI.Common.Enums.DisplayType.Warning, "text-warning-400" }
    };

    private string? WrapperColorClass => DisplayType switch
    {
        UI.Common.Enums.DisplayType.Primary => "border-primary-300 bg-primary-100",
        UI.Common.Enums.DisplayType.Utility => "border-gray-300 bg-gray-50",
        UI.Common.Enums.DisplayType.Success => "border-success-200 bg-success-100",
        UI.Common.Enums.DisplayType.Danger => "border-danger-200 bg-danger-100",
        UI.Common.Enums.DisplayType.Warning => "border-warning-300 bg-warning-100",
        _ => null
    };

    /// <summary>
    /// A null Size matches neither the relational nor the constant pattern. It falls to the
    /// default, so it pads like the large case.
    /// </summary>
    private string WrapperSizeClass => Size switch
    {
        < Enums.Size.Medium => "px-4 py-3.5",
        Enums.Size.Medium => "px-5 py-4.5",
        _ => "px-6 py-5.5"
    };

    private string IconExpandedClass => $"{IconExpandedTransformClass} {IconExpandedColorClass} transition transform duration-500";

    private string IconExpandedTransformClass => Expanded ? "rotate-90" : "rotate-0";

    /// <summary>
    /// Utility uses a lighter gray-600 for the chevron, while the table gives gray-700.
    /// </summary>
    private string IconExpandedColorClass
    {
        get
        {
            if (DisplayType is UI.Common.Enums.DisplayType.Utility)
                return "text-gray-600";

            return GetIconColorClass(DisplayType);
        }
    }

    /// <summary>
    /// Medium or smaller gives a Large icon. A null Size fails the relational pattern, so it gets
    /// ExtraLarge.
    /// </summary>
    private Enums.Size IconSize => Size is <= Enums.Size.Medium ? Enums.Size.Large : Enums.Size.ExtraLarge;

    private string HeaderClass => HeaderColorClass + " flex items-center";

    private string HeaderTextClass => $"{HeaderTextSizeClass} font-semibold w-full break-normal";

    private string? HeaderColorClass => DisplayType switch
    {
        UI.Common.Enums.DisplayType.Primary => "text-primary-400",
        UI.Common.Enums.DisplayType.Utility => "text-gray-950",
        UI.Common.Enums.DisplayType.Success => "text-success-400",
        UI.Common.Enums.DisplayType.Danger => "text-danger-300",
        UI.Common.Enums.DisplayType.Warning => "text-warning-400",
        _ => null
    };

    private string HeaderTextSizeClass => Size switch
    {
        < Enums.Size.Medium => "text-md",
        Enums.Size.Medium => "text-lg",
        _ => "text-xl"
    };

    private string BodyClasses => $"{BodyPadding} {BodySizeClass} text-gray-900 break-words";

    /// <summary>
    /// Without a header, the body drops its top padding so it does not start with a gap.
    /// </summary>
    private string? BodyPadding => HideHeader ? null : "pt-2.8";

    private string BodySizeClass => Size switch
    {
        < Enums.Size.Medium => "text-md",
        _ => "text-lg"
    };

    /// <summary>
    /// Chooses the Long-duration animation for the last toggle direction. Any other flag pair
    /// yields no class.
    /// </summary>
    private string? AnimationClasses => (_animatedIn, _animatedOut) switch
    {
        (true, false) => Attributes.ExpandAnimation[AnimationDuration.Long],
        (false, true) => Attributes.CollapseAnimation[AnimationDuration.Long],
        _ => null
    };

    /// <summary>
    /// Returns null for a null display type or one missing from the table, so the icon gets no
    /// colour class.
    /// </summary>
    private string? GetIconColorClass(DisplayType? displayType)
    {
        if (displayType is null)
            return null;

        return _iconColorByDisplayType.GetValueOrDefault(displayType.Value);
    }

    /// <summary>
    /// OnClick is started first and not awaited, so it fires even when the alert is not expandable.
    /// Expanded is flipped locally here, and the flags are set so the next render animates that
    /// way. For example, collapsed to expanded sets _animatedIn to true and _animatedOut to false.
    /// </summary>
    private void ToggleExpanded()
    {
        OnClick.InvokeAsync();

        if (!Expandable)
            return;

        Expanded = !Expanded;

        if (Expanded)
        {
            _animatedIn = true;
            _animatedOut = false;
        }
        else
        {
            _animatedIn = false;
            _animatedOut = true;
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", WrapperClass);
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleExpanded));

        // Hiding the header also hides the chevron. Clicking the body area still toggles, because
        // the handler sits on the wrapper.
        if (!HideHeader)
        {
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", HeaderClass);

            if (Icon is not null)
            {
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "flex pr-2 select-none");
                builder.OpenComponent<Icon.Icon>(7);
                builder.AddComponentParameter(8, "Type", Icon.Value);
                builder.AddComponentParameter(9, "Size", IconSize);
                // IconDisplayType overrides DisplayType for the icon colour only, and the colour
                // falls back to DisplayType when it is unset.
                builder.AddComponentParameter(10, "Class", GetIconColorClass(IconDisplayType ?? DisplayType));
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", HeaderTextClass);
            builder.AddContent(13, HeaderText);
            builder.CloseElement();

            if (ShowExpandIcon)
            {
                builder.OpenElement(14, "div");
                builder.AddAttribute(15, "class", "flex select-none");
                builder.OpenComponent<Icon.Icon>(16);
                builder.AddComponentParameter(17, "Type", IconType.ChevronRight);
                builder.AddComponentParameter(18, "Size", IconSize);
                builder.AddComponentParameter(19, "Class", IconExpandedClass);
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        builder.OpenElement(20, "div");
        // overflow-hidden clips the body to the max-height. Expanded content taller than max-h-80
        // is cut off.
        builder.AddAttribute(21, "class", $"overflow-hidden {(Expanded ? "max-h-80" : "max-h-0")} {AnimationClasses}");

        builder.OpenElement(22, "div");
        builder.AddAttribute(23, "class", BodyClasses);

        // BodyText wins when both are set, so ChildContent renders only while BodyText is null.
        if (BodyText is not null)
            builder.AddContent(24, BodyText);
        else
            builder.AddContent(25, ChildContent);

        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
    }
}
