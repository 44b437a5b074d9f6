/*
 * Renders a pill-shaped div whose classes are built from size, display type, disabled, border and
 * radius settings, each mapped through its own switch. It shows ChildContent when given, otherwise
 * an Icon of the chosen type, and nothing inside when both are absent. The OnClick callback is
 * always wired to the div; whether a handler was actually supplied only changes the cursor and
 * hover classes.
 */
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Components.Common.Badge;

public class Badge : CLComponentBase, IDisplayType, ISize, IDisabled, IBorderRadius
{
    [Parameter]
    public DisplayType? DisplayType { get; set; } = UI.Common.Enums.DisplayType.Primary;

    [Parameter]
    public RenderFragment? ChildContent { get; set; } = null;

    [Parameter]
    public IconType? Icon { get; set; } = null;
    
    [Parameter]
    public Size? Size { get; set; } = null;
    
    [Parameter]
    public bool Disabled { get; set; } = false;
    
    [Parameter]
    public bool Bordered { get; set; } = false;
    
    [Parameter]
    public BorderRadius? BorderRadius { get; set; } = Enums.BorderRadius.Full;
    
    [Parameter]
    public EventCallback<MouseEventArgs> OnClick { get; set; } = EventCallback<MouseEventArgs>.Empty; 
    
    /// <summary>
    /// A parameter left unset keeps the Empty default, so comparing against Empty tells whether a
    /// caller passed a handler.
    /// </summary>
    private bool IsClickable => !OnClick.Equals(EventCallback<MouseEventArgs>.Empty);
    
    private const string BadgeCommonClass = "flex items-center justify-center w-max";
    
    /// <summary>
    /// Any part that yields null is interpolated as an empty string, so settings with no match
    /// simply drop out of the class list.
    /// </summary>
    private string BadgeClasses => $"{Class} {BadgeCommonClass} {SizeClasses} {ColorClasses} {BorderColorClasses} {BorderRadiusClasses} {InteractiveClass}";

    /// <summary>
    /// Padding depends on whether the badge holds only an icon. Size Small with no ChildContent
    /// gives "text-sm px-1 py-1" (even padding), while Small with ChildContent gives "text-sm px-2
    /// py-0.5". Size defaults to null, which matches no arm and adds no size classes.
    /// </summary>
    private string? SizeClasses => (Size, ChildContent is null) switch
    {
        (Enums.Size.Small, true) => "text-sm px-1 py-1",
        (Enums.Size.Small, false) => "text-sm px-2 py-0.5",
        (Enums.Size.Medium, true) => "text-base px-1 py-1",
        (Enums.Size.Medium, false) => "text-base px-2 py-1",
        (Enums.Size.Large, true) => "text-md px-1 py-1",
        (Enums.Size.Large, false) => "text-md px-2 py-1",
        (Enums.Size.ExtraLarge, true) => "text-lg px-1 py-1",
        (Enums.Size.ExtraLarge, false) => "text-lg px-2.5 py-1",
        _ => null
    };

    /// <summary>
    /// Disabled overrides the display type and gives the gray pair for any type. A null DisplayType
    /// on an enabled badge yields no color classes.
    /// </summary>
    private string? ColorClasses => (DisplayType, Disabled) switch
    {
        (UI.Common.Enums.DisplayType.Primary, false) => "text-primary-400 bg-primary-100",
        (UI.Common.Enums.DisplayType.Secondary, false) => "text-gray-800 bg-gray-200",
        (UI.Common.Enums.DisplayType.Success, false) => "text-success-400 bg-success-100",
        (UI.Common.Enums.DisplayType.Danger, false) => "text-danger-400 bg-danger-100",
        (UI.Common.Enums.DisplayType.Warning, false) => "text-warning-400 bg-warning-200",
        (_, true) => "text-gray-800 bg-gray-200",
        _ => null
    };
    
    private string? BorderRadiusClasses => BorderRadius switch
    {
        Enums.BorderRadius.Default => "rounded",
        Enums.BorderRadius.Small => "rounded-sm",
        Enums.BorderRadius.Full => "rounded-full",
        Enums.BorderRadius.None => "rounded-none",
        _ => null
    };
    
    /// <summary>
    /// A border is added only when Bordered is true and DisplayType is one of the five listed
    /// values.
    /// </summary>
    private string? BorderColorClasses => (DisplayType, Bordered) switch
    {
        (UI.Common.Enums.DisplayType.Primary, true) => "border border-primary-400",
        (UI.Common.Enums.DisplayType.Secondary, true) => "border border-secondary-400",
        (UI.Common.Enums.DisplayType.Success, true) => "border border-success-400",
        (UI.Common.Enums.DisplayType.Danger, true) => "border border-danger-400",
        (UI.Common.Enums.DisplayType.Warning, true) => "border border-warning-400",
        (_, false) => null,
        _ => null
    };
    
    /// <summary>
    /// Without a handler the badge gets a default cursor. With one it gets a pointer, and Primary,
    /// Secondary, Success and Danger also get a darker hover background.
    /// </summary>
    private string? InteractiveClass => (IsClickable, DisplayType) switch
    {
        (false, _) => "cursor-default",
        (true, UI.Common.Enums.DisplayType.Primary) => "cursor-pointer hover:bg-primary-200",
        (true, UI.Common.Enums.DisplayType.Secondary) => "cursor-pointer hover:bg-gray-300",
        (true, UI.Common.Enums.DisplayType.Success) => "cursor-pointer hover:bg-success-200",
        (true, UI.Common.Enums.DisplayType.Danger) => "cursor-pointer hover:bg-danger-200",
        (true, UI.Common.Enums.DisplayType.Warning) => "cursor-pointer",
        (_, _) => null
    };

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", BadgeClasses);
        __builder.AddAttribute(2, "onclick", EventCallback.Factory.Create(this, OnClick));
        // ChildContent takes precedence. The icon is rendered only when no child content is given,
        // and it receives the badge's Size, which may be null.
        if (ChildContent is not null)
        {
            __builder.AddContent(3, ChildContent);
        }
        else if (Icon.HasValue)
        {
            __builder.OpenComponent<Icon.Icon>(4);
            __builder.AddAttribute(5, "Type", Icon.Value);
            __builder.AddAttribute(6, "Size", Size);
            __builder.CloseComponent();
        }
        __builder.CloseElement();
    }
}
