using DorvoVan.Stubs.Backend.Bff;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.SignalR;

namespace DorvoVan.Stubs.Backend.Realtime;

/// <summary>
/// The realtime hub the client connects to at /events. The client only listens; the stand-in
/// services push events through <see cref="RealtimeEvents"/>.
/// </summary>
[Authorize]
public class EventsHub : Hub
{
}

/// <summary>
/// A connection belongs to the user whose account the sign-in cookie operates.
/// </summary>
public class SessionUserIdProvider : IUserIdProvider
{
    public string? GetUserId(HubConnectionContext connection) => connection.User.GetUserId()?.ToString();
}
