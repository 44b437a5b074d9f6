using DorvoVan.UI.State.Infrastructure.Realtime.Extensions;
using Fluxor;
using Microsoft.AspNetCore.SignalR.Client;

namespace DorvoVan.UI.State.Infrastructure.Realtime.Options;

/// <summary>
/// Options for configuring SignalR.
/// </summary>
public class SignalrOptions
{
    /// <summary>
    /// Subscriptions are stored as delegates and run in registration order against each new hub
    /// connection.
    /// </summary>
    private readonly List<Subscribe> _subscriptions = new();

    /// <summary>
    /// The SignalR Hub URI.
    /// </summary>
    public Uri HubUri { get; set; } = null!;

    public string HubName { get; set; } = string.Empty;

    /// <summary>
    /// A collection of prepared event subscriptions.
    /// Instances in this collection are intended to be invoked
    /// against the <see cref="HubConnection"/> instance.
    /// </summary>
    internal IReadOnlyList<Subscribe> Subscriptions => _subscriptions;

    /// <summary>
    /// Registers an event to be subscribed after the <see cref="SignalrService"/> has been initialized.
    /// </summary>
    /// <typeparam name="TEvent">
    /// The type of the event object to listen for.
    /// The given type should be found in the proto definitions given for websocket connections.
    /// </typeparam>
    public void RegisterEvent<TEvent>() where TEvent : class
    {
        // Each call adds another delegate with no duplicate check, so registering the same event
        // type twice subscribes it twice.
        _subscriptions.Add((hub, dispatcher) => hub.Subscribe<TEvent>(dispatcher));
    }

    /// <summary>
    /// A delegate to define a Subscribe method.
    /// </summary>
    /// <param name="hub">
    /// The <see cref="HubConnection"/> instance to subscribe
    /// the <paramref name="dispatcher"/> to.
    /// </param>
    /// <param name="dispatcher">
    /// The object to defer actions to on received messages.
    /// </param>
    internal delegate void Subscribe(HubConnection hub, IDispatcher dispatcher);
}
