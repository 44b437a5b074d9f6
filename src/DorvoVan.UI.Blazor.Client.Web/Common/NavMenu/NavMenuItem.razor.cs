/*
 * Renders one navigation entry as a NavigationLink holding an icon and a name, styled by whether
 * the link is active. The link reports its state through OnActiveChanged; SetActive stores it in
 * _isActive, and the re-render that follows switches the highlight classes and adds a chevron
 * icon.
 */
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Navigation;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;

namespace DorvoVan.UI.Blazor.Client.Web.Common.NavMenu;

public class NavMenuItem : ComponentBase
{
    private const string NavItemWrapperClass = "px-6 py-3.5 w-full cursor-default";
    private const string NavItemLabelClass =
        "flex flex-row text-lg font-medium space-x-2.5 rounded border-transparent";

    private const string NavItemBaseClass =
        "flex flex-row items-center justify-between px-3 py-2.5 rounded border-transparent";

    /// <summary>
    /// Set only by the link's callback, and false until the link first reports being active.
    /// </summary>
    private bool _isActive;

    [Parameter]
    public NavMenuItemModel Item { get; set; }

    /// <summary>
    /// Joins the fixed layout classes with the state-dependent ones, recomputed on every render.
    /// </summary>
    private string NavItemClasses => $"{NavItemBaseClass} {NavItemActiveClass}";

    private string NavItemActiveClass => _isActive
        ? "bg-primary-100 text-primary-400"
        : "text-gray-900 hover:text-primary-400 cursor-pointer";

    private void SetActive(bool isActive)
        => _isActive = isActive;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<NavigationLink>(0);
        builder.AddComponentParameter(1, "Class", NavItemWrapperClass);
        builder.AddComponentParameter(2, "Url", Item.Url);
        // Creating the callback with this as receiver makes Blazor re-render this component after
        // SetActive runs, which is what applies the new classes.
        builder.AddComponentParameter(3, "OnActiveChanged", EventCallback.Factory.Create<bool>(this, SetActive));
        // NavLinkMatch.All requires the whole URL to match, so a parent path is not marked active
        // while one of its child pages is shown.
        builder.AddComponentParameter(4, "Match", NavLinkMatch.All);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenElement(6, "div");
            content.AddAttribute(7, "class", NavItemClasses);

            content.OpenElement(8, "div");
            content.AddAttribute(9, "class", NavItemLabelClass);
            content.OpenComponent<Icon>(10);
            content.AddComponentParameter(11, "Type", Item.Icon);
            content.AddComponentParameter(12, "Size", (Size?)Size.Large);
            content.CloseComponent();
            content.AddMarkupContent(13, "\n            ");
            content.OpenElement(14, "span");
            content.AddContent(15, Item.Name);
            content.CloseElement();
            content.CloseElement();

            // The trailing chevron appears only on the active entry.
            if (_isActive)
            {
                content.OpenComponent<Icon>(16);
                content.AddComponentParameter(17, "Type", IconType.ChevronRight);
                content.AddComponentParameter(18, "Size", (Size?)Size.Large);
                content.CloseComponent();
            }

            content.CloseElement();
        }));
        builder.CloseComponent();
    }
}

/// <summary>
/// Url is the link target, while Icon and Name make up the visible label.
/// </summary>
public record NavMenuItemModel(string Url, IconType Icon, string Name);
