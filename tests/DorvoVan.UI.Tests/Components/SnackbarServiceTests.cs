using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using Microsoft.Extensions.Options;
using Xunit;

namespace DorvoVan.UI.Tests.Components;

public class SnackbarServiceTests
{
    private static SnackbarService Service(int visibleDuration, int hideDuration, int maxVisible = 3) =>
        new(Options.Create(new SnackbarOptions
        {
            ShowTransitionDuration = 10,
            VisibleDuration = visibleDuration,
            HideTransitionDuration = hideDuration,
            MaxVisible = maxVisible
        }));

    private static async Task Eventually(Func<bool> condition)
    {
        for (var i = 0; i < 250 && !condition(); i++)
        {
            await Task.Delay(20);
        }

        Assert.True(condition());
    }

    private static string[] Messages(ISnackbarService service) => service.ReadableItems.Select(i => i.Message!).ToArray();

    [Fact]
    public async Task Oldest_notification_gives_way_when_more_than_max_visible_arrive()
    {
        using var service = Service(visibleDuration: 60_000, hideDuration: 50, maxVisible: 2);

        foreach (var message in new[] { "a", "b", "c", "d" })
        {
            service.Add(message, DisplayType.Info);
        }

        Assert.Equal(["b", "c", "d"], Messages(service));
        await Eventually(() => Messages(service).SequenceEqual(["c", "d"]));
        Assert.All(service.ReadableItems, item => Assert.NotEqual(FloatingItemStage.Hiding, item.Stage));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public async Task Auto_removed_notifications_leave_and_the_view_is_told(bool autoRemove)
    {
        using var service = Service(visibleDuration: 10, hideDuration: 10);
        var emptied = new TaskCompletionSource();
        service.SnackbarUpdated += () =>
        {
            if (!service.ReadableItems.Any()) emptied.TrySetResult();
        };

        service.Add("Saved", DisplayType.Success, autoRemove: autoRemove);

        if (autoRemove)
        {
            await emptied.Task.WaitAsync(TimeSpan.FromSeconds(5));
        }
        else
        {
            await Eventually(() => service.ReadableItems.Single().Stage == FloatingItemStage.Permanent);
            await Task.Delay(200);
            Assert.Equal(FloatingItemStage.Permanent, service.ReadableItems.Single().Stage);
        }
    }

    [Theory]
    [InlineData(DisplayType.Success, true, IconType.CheckCircle, null)]
    [InlineData(DisplayType.Error, false, null, IconType.ExclamationCircle)]
    [InlineData(DisplayType.Warning, true, IconType.ExclamationTriangle, null)]
    [InlineData(DisplayType.Secondary, true, null, null)]
    public void Icon_follows_the_display_type_on_the_chosen_side(DisplayType displayType, bool iconAtStart, IconType? prefix, IconType? suffix)
    {
        using var service = Service(visibleDuration: 60_000, hideDuration: 50);

        service.Add("message", displayType, iconAtStart);

        var item = service.ReadableItems.Single();
        Assert.Equal(prefix, item.PrefixIcon);
        Assert.Equal(suffix, item.SuffixIcon);
    }
}
