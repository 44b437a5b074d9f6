using Microsoft.AspNetCore.SignalR;

namespace DorvoVan.Stubs.Backend.Realtime;

/// <summary>
/// Sends an event to a user's open connections, where a real service would confirm work later.
/// The hub method name is the event type's name, which is what the client subscribes to.
/// </summary>
public class RealtimeEvents(IHubContext<EventsHub> hub)
{
    public Task SendAsync<TEvent>(Guid userId, TEvent @event, CancellationToken cancellationToken = default)
        where TEvent : class =>
        SendAsync(userId.ToString(), @event, cancellationToken);

    public Task SendAsync<TEvent>(string userId, TEvent @event, CancellationToken cancellationToken = default)
        where TEvent : class =>
        hub.Clients.User(userId).SendAsync(typeof(TEvent).Name, @event, cancellationToken);
}

public static class RealtimeServiceCollectionExtensions
{
    public static IServiceCollection AddRealtimeStandIn(this IServiceCollection services)
    {
        services.AddSignalR();
        services.AddSingleton<IUserIdProvider, SessionUserIdProvider>();
        services.AddSingleton<RealtimeEvents>();
        return services;
    }
}
