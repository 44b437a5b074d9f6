/*
 * Loading animation styles: none, a pulse or a wave.
 */
namespace DorvoVan.UI.Blazor.Components.Enums;

public enum Animation
{
    None,
    Pulse,
    Wave
}
