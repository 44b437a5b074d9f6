using Microsoft.JSInterop;

namespace DorvoVan.UI.Blazor.Components.Services.PageHide;

/// <summary>
/// Raises PageHideHandler when the browser fires "pagehide" (the tab is closed, reloaded or left).
/// The JS listener is added when the service is created.
/// </summary>
public class PageHideService : IDisposable
{
    private readonly DotNetObjectReference<PageHideService> _reference;

    public PageHideService(IJSRuntime jsRuntime)
    {
        _reference = DotNetObjectReference.Create(this);
        _ = jsRuntime.InvokeVoidAsync("addPageHideEventListener", _reference, nameof(HandlePageHide)).AsTask();
    }

    public event EventHandler<PageHideArgs>? PageHideHandler;

    [JSInvokable]
    public void HandlePageHide(bool persisted)
    {
        PageHideHandler?.Invoke(this, new PageHideArgs { Persisted = persisted });
    }

    public void Dispose()
    {
        _reference.Dispose();
    }
}
