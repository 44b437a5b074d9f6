/*
 * Holds integer action-bar duration settings and a limit on visible items.
 */
namespace DorvoVan.UI.Blazor.Components.Services.ActionBar;

public class ActionBarOptions
{
    public int VisibleDuration { get; set; }

    public int HideTransitionDuration { get; set; }

    public int ShowTransitionDuration { get; set; }

    public int MaxVisible { get; set; }
}
