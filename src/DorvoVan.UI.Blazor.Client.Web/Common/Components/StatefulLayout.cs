/*
 * Layout counterpart of StatefulComponent. It subscribes to its own IStateLoader properties on
 * initialization through the same SubscriptionManager and disposes them in DisposeAsync.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Common.Components;

using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components.Rendering;

public class StatefulLayout : FluxorLayout, IAsyncDisposable
{
    private StatefulComponent.SubscriptionManager _subscriptionManager = null!;

    protected override void OnInitialized()
    {
        base.OnInitialized();
        _subscriptionManager = new StatefulComponent.SubscriptionManager();
        _subscriptionManager.SubscribeToLoaders(this, () => InvokeAsync(StateHasChanged));
    }

    public async ValueTask DisposeAsync()
    {
        await DisposeAsyncCore(true);
        Dispose();
        GC.SuppressFinalize(this);
    }

    protected virtual ValueTask DisposeAsyncCore(bool disposing)
    {
        _subscriptionManager?.Dispose();
        return ValueTask.CompletedTask;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Renders only Body, at sequence 0, with no markup of its own around it.
        builder.AddContent(0, Body);
    }
}
