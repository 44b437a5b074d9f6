/*
 * Logs each incoming AuthenticationMethodsUpdated event and passes it to the one registered
 * handler whose ChangeType equals the event's Type. When no handler matches, it only logs.
 * Handlers are injected as a collection, so adding a change type means registering another handler
 * implementation.
 */
using DorvoVan.Messaging.UserAccountsManager;
using Fluxor;
using Microsoft.Extensions.Logging;

namespace DorvoVan.UI.State.Features.User.Core.Realtime;

public class AuthenticationMethodUpdatedEffect : Effect<AuthenticationMethodsUpdated>
{
    private readonly IEnumerable<IAuthenticationMethodsUpdatedHandler> _handlers;
    private readonly ILogger _logger;

    public AuthenticationMethodUpdatedEffect(IEnumerable<IAuthenticationMethodsUpdatedHandler> handlers,
        ILogger<AuthenticationMethodUpdatedEffect> logger)
    {
        _handlers = handlers;
        _logger = logger;
    }

    public override async Task HandleAsync(AuthenticationMethodsUpdated action, IDispatcher dispatcher)
    {
        _logger.LogInformation(
            $"[Realtime] - Event received for {nameof(AuthenticationMethodsUpdated)} -> '{action.Type} for {action.Provider}'");

        // SingleOrDefault returns null when no handler matches and throws when two or more share
        // the same ChangeType, so each change type may have at most one registered handler.
        var handler = _handlers.SingleOrDefault(o => o.ChangeType == action.Type);

        if (handler != null)
        {
            await handler.OnEventReceived(action, dispatcher);
        }
        else
        {
            _logger.LogInformation($"Handler not found for state update '{action.Type}'");
        }
    }
}
