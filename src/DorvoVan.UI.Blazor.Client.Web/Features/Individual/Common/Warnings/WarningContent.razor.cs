/*
 * Renders a full-height vertical flex column that wraps the caller's content in a div carrying the
 * Class parameter. When a warning is supplied, it appends a WarningFeedback row beneath that
 * content and passes it the warning and asset id. The component keeps no state, and each render is
 * built only from its parameters.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using DorvoVan.UI.Blazor.Components.Extensions;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using BlazorComponent = Microsoft.AspNetCore.Components.ComponentBase;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Warnings;

public class WarningContent : BlazorComponent
{
    [Parameter]
    public string Class { get; set; } = default!;

    [Parameter]
    public required RenderFragment ChildContent { get; set; }

    [Parameter]
    public required IWarning Warning { get; set; }

    [Parameter]
    public required string AssetId { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "flex flex-col h-full");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", Class);
        builder.AddContent(4, ChildContent);
        builder.CloseElement();
        // Warning is marked required but can still be passed as null; in that case only the
        // wrapped content renders and no feedback row appears.
        if (Warning is not null)
        {
            builder.OpenComponent<WarningFeedback>(5);
            builder.AddComponentParameter(6, nameof(WarningFeedback.Warning), Warning);
            builder.AddComponentParameter(7, nameof(WarningFeedback.AssetId), AssetId);
            builder.CloseComponent();
        }
        builder.CloseElement();
    }
}
