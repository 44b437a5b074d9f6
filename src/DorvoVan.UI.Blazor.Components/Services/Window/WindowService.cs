using System;
using System.Threading.Tasks;
using DorvoVan.UI.Common.Models;
using Microsoft.JSInterop;

namespace DorvoVan.UI.Blazor.Components.Services.Window;

/// <summary>
/// Measures the browser window through JS and keeps the last measurements; the JS resize listener
/// added by Initialize reports every resize back through HandleWindowResize.
/// </summary>
public class WindowService : IWindowService, IDisposable
{
    private readonly IJSRuntime _jsRuntime;

    private DotNetObjectReference<WindowService>? _reference;

    private WindowMeasurements? _measurements;

    public WindowService(IJSRuntime jsRuntime)
    {
        _jsRuntime = jsRuntime;
    }

    public event Action<WindowMeasurements>? OnWindowResize;

    public async Task Initialize()
    {
        // Repeated calls reuse one reference. JS keeps it for resize callbacks, so it is released
        // only in Dispose.
        _reference ??= DotNetObjectReference.Create(this);
        _measurements = await _jsRuntime.InvokeAsync<WindowMeasurements>(
            "windowMeasurements.addResizeListener", _reference, nameof(HandleWindowResize));
    }

    [JSInvokable]
    public void HandleWindowResize(WindowMeasurements measurements)
    {
        _measurements = measurements;
        OnWindowResize?.Invoke(measurements);
    }

    public async ValueTask<WindowMeasurements> GetWindowMeasurements(bool useCache = true)
    {
        // When the cache is empty or useCache is false, JS is asked for new measurements and the
        // cache is replaced.
        if (useCache && _measurements is not null)
        {
            return _measurements;
        }

        _measurements = await _jsRuntime.InvokeAsync<WindowMeasurements>("windowMeasurements.measure");

        return _measurements;
    }

    public void Dispose()
    {
        _reference?.Dispose();
    }
}
