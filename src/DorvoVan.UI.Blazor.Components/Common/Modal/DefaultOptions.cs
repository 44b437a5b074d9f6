/*
 * Static modal presets: full-screen and standard-width bases, with variants built by passing a
 * base preset to the ModalOptions constructor and then setting one more flag such as HideHeader,
 * AllowOverflow or HideCloseButton.
 */
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;

namespace DorvoVan.UI.Blazor.Components.Common.Modal;

public static class DefaultOptions
{
    public static readonly ModalOptions FullScreen = new()
    {
        Fullscreen = true,
        Padding = "p-0"
    };

    public static readonly ModalOptions FullScreenHideHeader = new(FullScreen)
    {
        HideHeader = true
    };

    public static readonly ModalOptions Standard = new ()
    {
        Width = "w-full sm:w-96"
    };

    public static readonly ModalOptions StandardAllowOverflow = new (Standard)
    {
        AllowOverflow = true
    };

    public static readonly ModalOptions StandardHideCloseButton = new (Standard)
    {
        HideCloseButton = true
    };
}
