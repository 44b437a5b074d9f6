/*
 * Event arguments carrying one Persisted flag for a page-hide notification.
 */
namespace DorvoVan.UI.Blazor.Components.Services.PageHide;

public class PageHideArgs : EventArgs
{
    public bool Persisted { get; set; }
}
