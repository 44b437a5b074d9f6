namespace DorvoVan.UI.Blazor.Components.Services.Snackbar;

/// <summary>
/// Durations are in milliseconds, passed directly to timers.
/// </summary>
public class SnackbarOptions
{
    public int VisibleDuration { get; set; }

    public int HideTransitionDuration { get; set; }

    public int ShowTransitionDuration { get; set; }

    public int MaxVisible { get; set; }
}
