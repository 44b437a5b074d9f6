/*
 * Measures an element's bounding rectangle through a JS runtime service and passes the latest
 * result to the child content. A new measurement is taken each time ShouldCalculateBounds changes
 * value. The children receive null until a measurement succeeds.
 */
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Models;
using DorvoVan.UI.Common.Services.JSRuntime;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Common.BoundingClientRectProvider;

public class BoundingClientRectProvider : ComponentBase
{
    [Inject] 
    public required IJSRuntimeService JsRuntime { get; set; }

    [Parameter]
    public required ElementReference ElementReference { get; set; }

    [Parameter]
    public required bool ShouldCalculateBounds { get; set; }

    [Parameter]
    public required RenderFragment<DOMRect> ChildContent { get; set; }

    private DOMRect? _domRect;

    public override async Task SetParametersAsync(ParameterView parameters)
    {
        // The incoming value must be compared before base.SetParametersAsync assigns it;
        // afterwards the property already holds the new value and no change could be detected. A
        // switch from true to false also triggers a measurement.
        var getAndSetBounds = parameters.TryGetValue<bool>("ShouldCalculateBounds", out var shouldGetBounds) &&
                    shouldGetBounds != ShouldCalculateBounds;
        
        await base.SetParametersAsync(parameters);
        if (getAndSetBounds)
        {
            await Task.Delay(300);
            
            var (domRect, success) = await JsRuntime.GetBoundingClientRect(ElementReference);
            // A failed or null result leaves the previous rectangle in place.
            if (domRect is not null && success)
            {
                _domRect = domRect;
                
                await InvokeAsync(StateHasChanged);
            }
        }
    }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        #pragma warning disable 1998
        __builder.AddContent(0, ChildContent(_domRect));
        #pragma warning restore 1998
    }
}
