/*
 * Routable page at /individual/portfolio inside IndividualLayout. It sets the browser title from
 * Routing.TitleForRoute for the same path and then renders the Portfolio component. After the
 * first render it calls a script loader once through the JS runtime service with retry. On
 * disposal it closes any open modal.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Individual;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Pages;

[Route("/individual/portfolio")]
[Layout(typeof(IndividualLayout))]
public class PortfolioPage : ComponentBase, IAsyncDisposable
{
    [Inject]
    public required IRouting Routing { get; set; }

    [Inject]
    public required IModalService ModalService { get; set; }

    [Inject]
    public required IJSRuntimeService JsRuntimeService { get; set; }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await base.OnAfterRenderAsync(firstRender);

        if (firstRender)
        {
            // Guarded by firstRender so the script load runs once per page instance and not after
            // every re-render.
            await JsRuntimeService.InvokeVoidAsyncWithRetry("window.DorvoVanClarityIntegration.loadClarityScript");
        }
    }

    public async ValueTask DisposeAsync()
    {
        // The modal is closed only when the service reports at least one open reference. A modal
        // opened from this page therefore does not stay on screen after the page is disposed.
        if (ModalService.ModalReferenceCount > 0)
        {
            await ModalService.Close();
        }
        
        GC.SuppressFinalize(this);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(0, Routing.TitleForRoute("/individual/portfolio"))));
        builder.CloseComponent();

        builder.OpenComponent<Portfolio>(2);
        builder.CloseComponent();
    }
}
