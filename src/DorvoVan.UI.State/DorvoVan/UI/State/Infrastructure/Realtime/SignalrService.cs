/*
 * Opens one hub connection to the configured URI with automatic reconnect, then runs each
 * subscription delegate from the options against it with the shared dispatcher, so incoming hub
 * events are passed on to the dispatcher. InitializeAsync returns early while the current
 * connection is connected, connecting or reconnecting; otherwise it builds a new connection in its
 * place. Errors while starting or subscribing are logged and not rethrown, so callers learn the
 * outcome through GetState. DisposeAsync marks the service disposed, then, under a semaphore,
 * stops an active connection, disposes it and clears the field.
 */
using DorvoVan.UI.State.Infrastructure.Realtime.Abstractions;
using DorvoVan.UI.State.Infrastructure.Realtime.Options;
using Fluxor;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System.Threading;

namespace DorvoVan.UI.State.Infrastructure.Realtime;

/// <summary>
/// Service for managing SignalR connections and subscriptions.
/// </summary>
public class SignalrService : IRealtimeService
{
    private readonly IDispatcher _dispatcher;
    private readonly IOptions<SignalrOptions> _options;
    private readonly ILogger _logger;
    private readonly SemaphoreSlim _semaphore = new(1, 1);

    /// <summary>
    /// Constructor.
    /// </summary>
    public SignalrService(
        IDispatcher dispatcher,
        IOptions<SignalrOptions> options,
        ILogger<SignalrService> logger)
    {
        _dispatcher = dispatcher;
        _options = options;
        _logger = logger;
    }

    /// <summary>
    /// Hub connection for notifications.
    /// </summary>
    private HubConnection? _hubConnection;

    /// <inheritdoc />
    public bool IsDisposed { get; private set; }

    /// <inheritdoc />
    public async Task InitializeAsync(CancellationToken cancellationToken)
    {
        // Check if hub connection is in a connected state
        switch (_hubConnection?.State)
        {
            // A null connection or one in the Disconnected state matches no case here, so
            // execution goes on to build a fresh connection.
            case
                HubConnectionState.Connected or
                HubConnectionState.Connecting or
                HubConnectionState.Reconnecting:
                // If the hub connection is already in a connected state, then return.
                _logger.LogInformation("SignalrService is already in a connected or connecting state.");
                return;
        }

        // WithAutomaticReconnect lets the client retry after a dropped link, which is why
        // Reconnecting counts as active in the check above.
        _hubConnection = new HubConnectionBuilder()
            .WithUrl(_options.Value.HubUri)
            .WithAutomaticReconnect()
            .Build();

        try
        {
            await _hubConnection.StartAsync(cancellationToken);

            // Subscriptions are attached only after StartAsync succeeds; if the start throws, none
            // are registered and the field holds an unstarted connection, so a later call sees
            // Disconnected and builds again.
            foreach (var subscription in _options.Value.Subscriptions)
            {
                _logger.LogInformation("Registering realtime event subscription.");
                subscription(_hubConnection, _dispatcher);
            }
        }
        catch (Exception e)
        {
            // The exception is logged and swallowed, so InitializeAsync completes normally even
            // when the hub is unreachable.
            _logger.LogError(e, $"Unable to initialize: '{nameof(SignalrService)}'.");
        }
    }

    /// <inheritdoc />
    public HubConnectionState GetState()
    {
        // A connection that was never built or has been disposed and cleared reports Disconnected.
        return _hubConnection?.State ?? HubConnectionState.Disconnected;
    }

    /// <inheritdoc />
    public async ValueTask DisposeAsync()
    {
        // IsDisposed is set before waiting on the semaphore, so it reads true even while another
        // disposal holds the lock.
        IsDisposed = true;

        // The one-slot semaphore runs disposals one at a time; a second caller waits, then finds
        // the field null and returns.
        await _semaphore.WaitAsync();
        try
        {
            if (_hubConnection is null)
            {
                return;
            }

            switch (_hubConnection.State)
            {
                // Only active states need StopAsync; a Disconnected connection goes straight to
                // DisposeAsync.
                case
                    HubConnectionState.Connected or
                    HubConnectionState.Connecting or
                    HubConnectionState.Reconnecting:
                    await _hubConnection.StopAsync();
                    break;
            }

            await _hubConnection.DisposeAsync();
            // Clearing the field makes later disposal a no-op, makes GetState report Disconnected,
            // and makes InitializeAsync build a new connection.
            _hubConnection = null;
        }
        finally
        {
            _semaphore.Release();
            // Running in finally means finalization is suppressed on the early null return as
            // well.
            GC.SuppressFinalize(this);
        }
    }
}
