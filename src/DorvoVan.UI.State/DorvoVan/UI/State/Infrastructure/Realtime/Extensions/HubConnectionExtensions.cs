using Fluxor;
using Microsoft.AspNetCore.SignalR.Client;

namespace DorvoVan.UI.State.Infrastructure.Realtime.Extensions;

public static class HubConnectionExtensions
{
    /// <summary>
    /// Listens for hub messages named after <typeparamref name="TEvent"/> and dispatches each received
    /// event as an action.
    /// </summary>
    public static IDisposable Subscribe<TEvent>(this HubConnection hub, IDispatcher dispatcher) where TEvent : class =>
        hub.On<TEvent>(typeof(TEvent).Name, e => dispatcher.Dispatch(e));
}
