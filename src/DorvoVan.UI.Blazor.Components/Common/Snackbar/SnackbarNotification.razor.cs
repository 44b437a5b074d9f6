/*
 * Renders one snackbar message as a row: an optional prefix icon, the ChildContent in a growing
 * middle cell and an optional suffix icon. Icon colour follows the DisplayType of the inherited
 * Item, cast to SnackbarItem. It falls back to grey when Item is null or the type is unlisted.
 * Layout and width classes come from the inherited CommonClasses, BaseClasses and WidthClasses.
 */
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Components.Common.Snackbar;

public class SnackbarNotification : Base.CLFloatingBarItemBase
{
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    private string Classes => $"{Class} {CommonClasses} {BaseClasses} {WidthClasses}";

    private string IconClasses => IconColorClasses ?? string.Empty;
    private string StartIconClasses => "mr-2 " + IconClasses;
    private string EndIconClasses => "ml-3 justify-self-end " + IconClasses;

    /// <summary>
    /// The cast expects Item to be a SnackbarItem. A null Item gives a null DisplayType and so
    /// text-gray-800.
    /// </summary>
    private string IconColorClasses => ((SnackbarItem?)Item)?.DisplayType switch
    {
        DisplayType.Primary => "text-primary-400",
        DisplayType.Info => "text-gray-950",
        DisplayType.Success => "text-success-300",
        DisplayType.Error => "text-danger-300",
        DisplayType.Warning => "text-warning-300",
        _ => "text-gray-800"
    };

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
#pragma warning restore 1998
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", Classes);
        if (Item != null)
        {
            // The prefix icon renders only when Item is set and its PrefixIcon is non-null; the
            // pattern binds that value to prefixIcon.
            if (((SnackbarItem?)Item)?.PrefixIcon is { } prefixIcon)
            {
                __builder.OpenElement(2, "div");
                __builder.AddAttribute(3, "class", StartIconClasses);
                __builder.OpenComponent<Icon.Icon>(4);
                __builder.AddComponentParameter(5, "Type", prefixIcon);
                __builder.AddComponentParameter(6, "Size", Components.Enums.Size.Small);
                __builder.CloseComponent();
                __builder.CloseElement();
            }
        }

        __builder.OpenElement(7, "div");
        // flex-grow lets the message take the free width, which pushes the suffix icon to the
        // row's end.
        __builder.AddAttribute(8, "class", "inline flex-grow");
        __builder.AddContent(9, ChildContent);
        __builder.CloseElement();
        if (Item != null)
        {
            if (((SnackbarItem?)Item)?.SuffixIcon is { } suffixIcon)
            {
                __builder.OpenElement(10, "div");
                __builder.AddAttribute(11, "class", EndIconClasses);
                __builder.OpenComponent<Icon.Icon>(12);
                __builder.AddComponentParameter(13, "Type", suffixIcon);
                __builder.AddComponentParameter(14, "Size", Components.Enums.Size.Small);
                // The suffix icon gets EndIconClasses both on its wrapper div and as its own Class
                // parameter.
                __builder.AddComponentParameter(15, "Class", EndIconClasses);
                __builder.CloseComponent();
                __builder.CloseElement();
            }
        }
        __builder.CloseElement();
    }
#pragma warning restore 1998
}
