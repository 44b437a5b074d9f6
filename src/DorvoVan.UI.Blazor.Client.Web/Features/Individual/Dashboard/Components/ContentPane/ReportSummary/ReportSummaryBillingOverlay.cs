/*
 * Wraps BillingOverlay for the capital-gains card, passing Visible and OnClick through unchanged.
 * The parent sets Visible and supplies the click handler, and this component adds no markup or
 * state of its own.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.Blazor.Components.Common.Overlays;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary;

public class ReportSummaryBillingOverlay : ComponentBase
{
    [Parameter]
    public bool Visible { get; set; }

    [Parameter]
    public EventCallback<MouseEventArgs> OnClick { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<BillingOverlay>(0);
        __builder.AddComponentParameter(1, "Visible", Visible);
        __builder.AddComponentParameter(2, "OnClick", OnClick);
        __builder.CloseComponent();
    }
}
