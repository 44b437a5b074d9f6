/*
 * Handles Linked authentication-method events. It closes the window for the event's provider
 * through the JS runtime service, then dispatches LoadAuthenticationMethodsRequestAction so the
 * user's authentication methods are fetched again after a link.
 */
using DorvoVan.Messaging.UserAccountsManager;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.State.Features.User.Core.Actions.LoadAuthenticationMethods;
using Fluxor;
using Microsoft.Extensions.Logging;

namespace DorvoVan.UI.State.Features.User.Core.Realtime;

public class AuthenticationMethodsUpdatedHandler : IAuthenticationMethodsUpdatedHandler
{
    private readonly ILogger _logger;
    private readonly IJSRuntimeService _jsRuntime;

    public AuthenticationMethodsUpdatedHandler(ILogger<AuthenticationMethodsUpdatedHandler> logger,
        IJSRuntimeService jsRuntime)
    {
        _logger = logger;
        _jsRuntime = jsRuntime;
    }
    
    public AuthenticationMethodUpdateType ChangeType => AuthenticationMethodUpdateType.Linked;

    public Task OnEventReceived(AuthenticationMethodsUpdated @event, IDispatcher dispatcher)
    {
        _logger.LogInformation("[Realtime] - Event received for AuthenticationMethodsUpdated - " + @event.Type);

        // Processing continues when the type is Linked, or when the provider is null or empty
        // whatever the type. Any other type with a non-empty provider returns here without acting.
        if (@event.Type != AuthenticationMethodUpdateType.Linked && !string.IsNullOrEmpty(@event.Provider))
        {
            return Task.CompletedTask;
        }
        
        _jsRuntime.CloseWindow(@event.Provider);
        // Runs after the window is closed, so the reload happens once the provider flow has ended.
        dispatcher.Dispatch(new LoadAuthenticationMethodsRequestAction());
        
        return Task.CompletedTask;
    }
}
