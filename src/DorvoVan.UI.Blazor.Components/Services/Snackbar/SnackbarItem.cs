using System.Timers;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Models;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Services.Snackbar;

/// <summary>
/// One notification: its content or message, its display type and the icon shown before or after
/// it.
/// </summary>
public class SnackbarItem : FloatingBarItem
{
    public RenderFragment? Content { get; init; }

    public string? Message { get; init; }

    public DisplayType DisplayType { get; init; }

    public IconType? PrefixIcon { get; init; }

    public IconType? SuffixIcon { get; init; }

    /// <summary>
    /// False keeps the item Permanent once shown, until Hide is called.
    /// </summary>
    public bool AutoRemove { get; init; } = true;

    protected override void GoToNextStage(object? source, ElapsedEventArgs e)
    {
        if (!AutoRemove && Stage == FloatingItemStage.Showing)
        {
            Timer.Stop();
            Timer.Dispose();
            Stage = FloatingItemStage.Permanent;
            OnUpdated();
            return;
        }

        base.GoToNextStage(source, e);
    }
}
