/*
 * Renders a centered empty-state block with an image, a title line, a message line and an optional
 * wrapper for caller-supplied child content. The caller's Class is appended to the outer
 * container's fixed classes. The message is also used as the image's alt text, so one string
 * serves both the visible text and the accessible description.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane;

public class EmptyState : ComponentBase
{
    [Parameter]
    public string? Title { get; set; }

    [Parameter]
    public string? Message { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public string? Class { get; set; }

    [Parameter]
    public string? ImageSrc { get; set; } = "/assets/individual/import/empty_state.svg";

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        // When Class is null the interpolation adds nothing but a trailing space, so the fixed
        // layout classes still apply unchanged.
        __builder.AddAttribute(1, "class", $"flex flex-col items-center justify-center text-center p-2 {Class}");
        __builder.OpenElement(2, "img");
        __builder.AddAttribute(3, "class", "mb-4");
        __builder.AddAttribute(4, "src", ImageSrc);
        __builder.AddAttribute(5, "alt", Message);
        __builder.CloseElement();
        __builder.AddMarkupContent(6, "\n    ");
        __builder.OpenElement(7, "div");
        __builder.AddAttribute(8, "class", "text-xl md:text-2xl font-semibold text-gray-950 mb-2");
        __builder.AddContent(9, Title);
        __builder.CloseElement();
        __builder.AddMarkupContent(10, "\n    ");
        __builder.OpenElement(11, "div");
        __builder.AddAttribute(12, "class", "text-base text-gray-700");
        __builder.AddContent(13, Message);
        __builder.CloseElement();
        // The extra div is emitted only when child content was supplied, so callers without it get
        // no empty wrapper element.
        if (ChildContent != null)
        {
            __builder.OpenElement(14, "div");
            __builder.AddAttribute(15, "class", "text-base text-gray-700");
            __builder.AddContent(16, ChildContent);
            __builder.CloseElement();
        }

        __builder.CloseElement();
    }
}
