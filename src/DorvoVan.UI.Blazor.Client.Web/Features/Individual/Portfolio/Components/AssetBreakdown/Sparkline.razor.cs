/*
 * Shows a small inline sparkline chart for one asset and asks the state store to load it on first
 * render when the model says a fetch is needed. Until SVG markup is present in the model, it
 * renders an image from a fixed data URI in the same box instead.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetSparklineAction;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AssetBreakdown;

public class Sparkline : StatefulComponent
{
    private const string EmptyImageSource = "data:image/gif;base64,R0lGODlhAQABAAAAACwAAAAAAQABAAAC";

    [Inject] public required IDispatcher Dispatcher { get; set; }
    [Parameter] public required AssetSparkline AssetSparkline { get; set; }

    /// <summary>
    /// The dispatch runs only on the first render, so each component instance requests its
    /// sparkline at most once. A later render with an updated `AssetSparkline` does not fetch
    /// again.
    /// </summary>
    protected override void OnAfterRender(bool firstRender)
    {
        base.OnAfterRender(firstRender);

        if (firstRender && AssetSparkline.ShouldFetch)
        {
            Dispatcher.Dispatch(new LoadAssetSparklineRequest(AssetSparkline.AssetId));
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "w-30 h-7");

        if (AssetSparkline.SvgString is not null)
        {
            // The SVG string is inserted as raw markup, not as encoded text.
            builder.AddContent(2, new MarkupString(AssetSparkline.SvgString));
        }
        else
        {
            builder.OpenElement(3, "img");
            builder.AddAttribute(4, "src", EmptyImageSource);
            builder.AddAttribute(5, "alt");
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
