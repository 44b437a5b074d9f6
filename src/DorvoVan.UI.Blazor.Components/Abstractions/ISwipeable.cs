/*
 * Swipe support: a component registers a listener, JavaScript later calls HandleSwipeEnd with the
 * direction, and the component is disposed asynchronously.
 */
using System.Threading.Tasks;
using DorvoVan.UI.Blazor.Components.Enums;
using Microsoft.JSInterop;

namespace DorvoVan.UI.Blazor.Components.Abstractions;
using System;
public interface ISwipeable : IAsyncDisposable
{
    Task AddSwipeEventListener();

    [JSInvokable]
    Task HandleSwipeEnd(SwipeDirection swipeDirection);
}
