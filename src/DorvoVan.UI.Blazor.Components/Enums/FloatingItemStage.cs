/*
 * Lifecycle stages of a floating item; Dismissing, Closing and Removed all equal Hiding.
 */
namespace DorvoVan.UI.Blazor.Components.Enums;

public enum FloatingItemStage
{
    Waiting,
    Showing,
    Visible,
    Permanent,
    Hiding,
    // Other names callers use.
    Dismissing = Hiding, Closing = Hiding, Removed = Hiding
}
