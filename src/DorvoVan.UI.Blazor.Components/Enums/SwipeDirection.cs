/*
 * The four directions a swipe can end in, passed to ISwipeable.HandleSwipeEnd.
 */
namespace DorvoVan.UI.Blazor.Components.Enums;

public enum SwipeDirection
{
    Left,
    Right,
    Down,
    Up
}
