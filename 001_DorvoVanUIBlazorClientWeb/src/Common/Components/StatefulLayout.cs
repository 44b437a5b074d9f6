namespace DorvoVan.UI.Blazor.Client.Web.Common.Components;

using Microsoft.AspNetCore.Components.Rendering;

/// <summary>
/// Layout version of StatefulComponent. It reuses the same SubscriptionManager so loader properties
/// on the layout re-render it.
/// </summary>
public class StatefulLayout : FluxorLayout
{
    private StatefulComponent.SubscriptionManager _subscriptionManager = null!;

    protected override void OnInitialized()
    {
        base.OnInitialized();
        _subscriptionManager = new StatefulComponent.SubscriptionManager();
        _subscriptionManager.SubscribeToLoaders(this, () => InvokeAsync(StateHasChanged));
    }

    protected override ValueTask DisposeAsyncCore(bool disposing)
    {
        _subscriptionManager?.Dispose();
        return base.DisposeAsyncCore(disposing);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Renders only Body.
        builder.AddContent(0, Body);
    }
}
