/*
 * Renders a round, clickable badge. It shows the given initials, or a large user Icon when
 * Initials is null, empty or whitespace. Clicks go to the OnClick callback.
 */
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Components.Common.Profile;

public class Avatar : Base.CLComponentBase
{
    private const string ColorClass = "text-white bg-gray-700 ring-gray-200";
    [Parameter]
    public string? Initials { get; set; }
    [Parameter]
    public EventCallback<MouseEventArgs> OnClick { get; set; }
    /// <summary>
    /// The caller's Class comes first, then the fixed colour, size and hover-ring classes. A null
    /// Class adds only a leading space.
    /// </summary>
    private string Classes => Class + " " + ColorClass +
                              " text-lg overflow-hidden uppercase " +
                              "w-8.5 h-8.5 rounded-full flex items-center justify-center " +
                              "hover:ring-2 cursor-pointer";

#pragma warning restore 1998
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", Classes);
        __builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
        // Whitespace-only initials count as absent and fall through to the icon.
        if (!string.IsNullOrWhiteSpace(Initials))
        {
            // Initials are written as given; the uppercase class only changes how they look.
            __builder.AddContent(3, Initials);
        }
        else
        {
            __builder.OpenComponent<Icon.Icon>(4);
            __builder.AddComponentParameter(5, "Type", IconType.User);
            __builder.AddComponentParameter(6, "Size", Size.Large);
            __builder.CloseComponent();
        }
        __builder.CloseElement();
    }
#pragma warning restore 1998
}
