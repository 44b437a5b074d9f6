using Bunit;
using DorvoVan.UI.Blazor.Components.Services.Window;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Models;
using Xunit;

namespace DorvoVan.UI.Tests.Components;

public class WindowServiceTests
{
    [Theory]
    [InlineData(373, WindowSize.Xs)]
    [InlineData(374, WindowSize.Height374)]
    [InlineData(640, WindowSize.Sm)]
    [InlineData(767, WindowSize.Sm)]
    [InlineData(768, WindowSize.Height768)]
    [InlineData(1024, WindowSize.Desktop)]
    public void Width_takes_the_largest_breakpoint_reached(int width, WindowSize expected)
    {
        Assert.Equal(expected, new WindowMeasurements { Width = width }.WidthSize);
    }

    [Theory]
    [InlineData(374, WindowSize.Height374)]
    [InlineData(375, WindowSize.Height640)]
    [InlineData(700, WindowSize.Height768)]
    [InlineData(769, WindowSize.Desktop)]
    public void Height_takes_the_smallest_class_it_fits_in(int height, WindowSize expected)
    {
        Assert.Equal(expected, new WindowMeasurements { Height = height }.HeightSize);
    }

    [Fact]
    public async Task Measurements_are_cached_until_a_fresh_measure_is_asked()
    {
        using var context = new BunitContext();
        var measure = context.JSInterop.Setup<WindowMeasurements>("windowMeasurements.measure");
        measure.SetResult(new WindowMeasurements { Width = 500 });
        var service = new WindowService(context.JSInterop.JSRuntime);

        Assert.Equal(500, (await service.GetWindowMeasurements()).Width);
        Assert.Equal(500, (await service.GetWindowMeasurements()).Width);
        Assert.Single(measure.Invocations);

        measure.SetResult(new WindowMeasurements { Width = 1200 });
        Assert.Equal(1200, (await service.GetWindowMeasurements(useCache: false)).Width);
        Assert.Equal(2, measure.Invocations.Count);
    }

    [Fact]
    public async Task Resize_reported_by_js_replaces_the_cache_and_reaches_listeners()
    {
        using var context = new BunitContext();
        var listener = context.JSInterop.Setup<WindowMeasurements>("windowMeasurements.addResizeListener", _ => true);
        listener.SetResult(new WindowMeasurements { Width = 1200 });
        var service = new WindowService(context.JSInterop.JSRuntime);
        WindowMeasurements? reported = null;
        service.OnWindowResize += m => reported = m;

        await service.Initialize();
        Assert.Equal(1200, (await service.GetWindowMeasurements()).Width);
        Assert.Equal(nameof(WindowService.HandleWindowResize), listener.Invocations.Single().Arguments[1]);

        service.HandleWindowResize(new WindowMeasurements { Width = 600 });

        Assert.Equal(600, reported?.Width);
        Assert.Equal(600, (await service.GetWindowMeasurements()).Width);
    }
}
