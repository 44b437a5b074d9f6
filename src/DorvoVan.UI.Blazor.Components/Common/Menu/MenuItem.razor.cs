/*
 * Renders one menu entry as an anchor wrapping a clickable div, with an optional icon or image
 * before its content. The text, background and icon colors are chosen from the display type, the
 * highlight type and whether the item is clickable. A click runs the inherited click handler and
 * then hides the enclosing Menu when one is cascaded.
 */
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Common.Anchor;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DisplayTypes = DorvoVan.UI.Common.Enums.DisplayType;

namespace DorvoVan.UI.Blazor.Components.Common.Menu;

public class MenuItem : CLButtonBase
{
    /// <summary>
    /// Null when the item is not inside a Menu that cascades itself; clicks then still run the
    /// handler, but nothing is hidden.
    /// </summary>
    [CascadingParameter]
    private Menu? Menu { get; set; }

    /// <summary>
    /// HighlightType sets the highlight color to any specific display type.
    /// </summary>
    [Parameter]
    public DisplayType? HighlightType { get; set; }

    /// <summary>
    /// Icon displays an icon to the left of the MenuItem text.
    /// </summary>
    [Parameter]
    public IconType? Icon { get; set; }

    /// <summary>
    /// ShowIconsOnRight displays the icon to the right of the MenuItem text.
    /// </summary>
    [Parameter]
    public bool ShowIconsOnRight { get; set; }
    
    [Parameter]
    public string IconViewBox { get; set; } = "0 0 24 24 ";

    [Parameter]
    public bool Clickable { get; set; } = true;

    /// <summary>
    /// Extra classes put in front of the highlight background classes and, for the icon, used in
    /// place of the default highlight text color. They apply only when HighlightType is one of the
    /// five handled types and this is not empty.
    /// </summary>
    [Parameter]
    public string IsSelectedColorOverride { get; set; } = string.Empty;

    [Parameter]
    public string? IconUrl { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    private string WrapperClasses =>
        $@"{Class} px-2 text-base text-gray-950";

    private string ItemClasses =>
        $@"px-2 py-1 rounded flex flex-row items-center group {ColorClass} {IconStyleClass}";

    /// <summary>
    /// Only an Icon triggers the reversal; an image from IconUrl always stays on the left.
    /// </summary>
    private string IconStyleClass =>
        ShowIconsOnRight && Icon != null ? @"justify-between flex-row-reverse" : "";

    private string? ColorClass
    {
        get
        {
            // The arms are tried in order. With no highlight, the display type picks a text color;
            // any handled highlight picks a background, whatever the display type; a non-clickable
            // item gets null, which adds nothing in ItemClasses. For example, Discrete, Danger,
            // clickable, with override "text-white", gives "text-white bg-danger-100
            // hover:bg-danger-200 cursor-pointer".
            return (DisplayType, HighlightType, Clickable) switch
            {
                    (DisplayTypes.Primary, null, true) =>
                    "text-primary-300 hover:bg-primary-100 cursor-pointer",
                    (DisplayTypes.Secondary, null, true) =>
                    "text-secondary-300 hover:bg-secondary-100 cursor-pointer",
                    (DisplayTypes.Success, null, true) =>
                    "text-success-300 hover:bg-success-100 cursor-pointer",
                    (DisplayTypes.Danger, null, true) =>
                    "text-danger-300 hover:bg-danger-100 cursor-pointer",
                    (DisplayTypes.Warning, null, true) =>
                    "text-warning-300 hover:bg-warning-100 cursor-pointer",

                    (_, DisplayTypes.Primary, true) =>
                    IsSelectedColorOverride != "" ? $@"{IsSelectedColorOverride} bg-primary-100 hover:bg-primary-200 cursor-pointer" : "bg-primary-100 hover:bg-primary-200 cursor-pointer",
                    (_, DisplayTypes.Secondary, true) =>
                    IsSelectedColorOverride != "" ? $@"{IsSelectedColorOverride} bg-secondary-100 hover:bg-primary-200 cursor-pointer" : "bg-secondary-100 hover:bg-primary-200 cursor-pointer",
                    (_, DisplayTypes.Success, true) =>
                    IsSelectedColorOverride != "" ? $@"{IsSelectedColorOverride} bg-success-100  hover:bg-success-200 cursor-pointer" : "bg-success-100 hover:bg-success-200 cursor-pointer",
                    (_, DisplayTypes.Danger, true) =>
                    IsSelectedColorOverride != "" ? $@"{IsSelectedColorOverride} bg-danger-100  hover:bg-danger-200 cursor-pointer" : "bg-danger-100 hover:bg-danger-200 cursor-pointer",
                    (_, DisplayTypes.Warning, true) =>
                    IsSelectedColorOverride != "" ? $@"{IsSelectedColorOverride} bg-warning-100 hover:bg-warning-200 cursor-pointer" : "bg-warning-100 hover:bg-warning-200 cursor-pointer",
                    (_, _, true) => "hover:bg-primary-100 cursor-pointer",
                _ => null
            };
        }
    }

    /// <summary>
    /// An icon on the left gets a right margin to separate it from the content. On the right, only
    /// the color is used, because justify-between already spaces the icon.
    /// </summary>
    private string IconClasses => !ShowIconsOnRight ? $@"mr-2.5 {IconColor}" : IconColor ?? "";

    private string? IconColor
    {
        get
        {
            // Unlike ColorClass, this ignores Clickable, and any unmatched pair falls back to gray
            // instead of null.
            return (DisplayType, HighlightType) switch
            {
                    (DisplayTypes.Primary, null) => "text-primary-300",
                    (DisplayTypes.Secondary, null) => "text-secondary-300",
                    (DisplayTypes.Success, null) => "text-success-300",
                    (DisplayTypes.Danger, null) => "text-danger-300",
                    (DisplayTypes.Warning, null) => "text-warning-300",
                    
                    (_, DisplayTypes.Primary) =>
                    IsSelectedColorOverride != "" ? $@"{IsSelectedColorOverride} group-hover:text-primary-400" : "text-primary-300 group-hover:text-primary-400",
                    (_, DisplayTypes.Secondary) =>
                    IsSelectedColorOverride != "" ? $@"{IsSelectedColorOverride} group-hover:text-secondary-400" : "text-secondary-300 group-hover:text-secondary-400",
                    (_, DisplayTypes.Success) =>
                    IsSelectedColorOverride != "" ? $@"{IsSelectedColorOverride} group-hover:text-success-400" : "text-success-300 group-hover:text-success-400",
                    (_, DisplayTypes.Danger) =>
                    IsSelectedColorOverride != "" ? $@"{IsSelectedColorOverride} group-hover:text-danger-400" : "text-danger-300 group-hover:text-danger-400",
                    (_, DisplayTypes.Warning) =>
                    IsSelectedColorOverride != "" ? $@"{IsSelectedColorOverride} group-hover:text-warning-400" : "text-warning-300 group-hover:text-warning-400",
                _ => "text-gray-700"
            };
        }
    }

    /// <summary>
    /// This runs after the first parameters are set, so DisplayType is Discrete at first render,
    /// replacing any earlier value. With no highlight, Discrete matches none of the display-type
    /// arms, so a clickable item gets the generic hover classes.
    /// </summary>
    protected override void OnInitialized()
    {
        DisplayType = DisplayTypes.Discrete;
    }

    private async Task HandleClick(MouseEventArgs ev)
    {
        // A non-clickable item neither runs the handler nor hides the menu, and the menu is hidden
        // only after the handler has completed.
        if (Clickable)
        {
            await OnClickHandler(ev);

            if (Menu != null) await Menu.Hide();
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Anchor.Anchor>(0);
        builder.AddComponentParameter(1, "Link", Link);
        builder.AddComponentParameter(2, "Target", Target);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenElement(4, "div");
            content.AddAttribute(5, "class", WrapperClasses);
            // tabindex -1 keeps the item out of the tab order while still letting script give it
            // focus.
            content.AddAttribute(6, "role", "menuitem");
            content.AddAttribute(7, "tabindex", "-1");
            content.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClick));
            // Stops the click from bubbling to the DOM handlers of ancestor elements.
            content.AddEventStopPropagationAttribute(9, "onclick", true);

            content.OpenElement(10, "div");
            content.AddAttribute(11, "class", ItemClasses);
            // Icon takes precedence, so IconUrl is rendered only when no Icon is set.
            if (Icon.HasValue)
            {
                content.OpenComponent<Common.Icon.Icon>(12);
                content.AddComponentParameter(13, "Class", IconClasses);
                content.AddComponentParameter(14, "Type", Icon.Value);
                content.AddComponentParameter(15, "Size", (Enums.Size?)Enums.Size.Medium);
                content.AddComponentParameter(16, "ViewBox", IconViewBox);
                content.CloseComponent();
            }
            else if (IconUrl != null)
            {
                content.OpenElement(17, "img");
                content.AddAttribute(18, "class", "w-4 h-4 rounded-full mr-2.5");
                content.AddAttribute(19, "src", IconUrl);
                content.AddAttribute(20, "alt");
                content.CloseElement();
            }
            content.AddContent(21, ChildContent);
            content.CloseElement();

            content.CloseElement();
        }));
        builder.CloseComponent();
    }
}
