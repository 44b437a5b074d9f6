/*
 * Contract for a realtime connection that is initialised and disposed asynchronously and whose
 * SignalR hub connection state can be read.
 */
using Microsoft.AspNetCore.SignalR.Client;

namespace DorvoVan.UI.State.Infrastructure.Realtime.Abstractions;

public interface IRealtimeService : IAsyncDisposable
{
    Task InitializeAsync(CancellationToken cancellationToken = default);

    HubConnectionState GetState();

    bool IsDisposed { get; }
}
