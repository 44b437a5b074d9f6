/*
 * Reads the host's current authentication state and dispatches a LoadUserAction carrying that
 * principal's claims, so the store receives the signed-in user's claims.
 */
using System.Linq;
using DorvoVan.UI.Infrastructure.Security.Providers;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Microsoft.AspNetCore.Components.Authorization;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Core.Actions.LoadUser;

/// <summary>
/// Reads the current authentication state and publishes its claims as the user.
/// </summary>
public class LoadUserEffect(
    IHostAuthenticationStateProvider authenticationStateProvider,
    IApiRequestErrorHandler? apiRequestErrorHandler
) : IApiEffect<LoadUserRequestAction>
{
    /// <summary>
    /// May be null when no error handler is registered.
    /// </summary>
    public IApiRequestErrorHandler? ApiRequestErrorHandler => apiRequestErrorHandler;

    public async Task HandleRequestAsync(LoadUserRequestAction action, IDispatcher dispatcher)
    {
        // Each request awaits the provider again rather than reusing claims already in state.
        var authenticationState = await authenticationStateProvider.GetAuthenticationStateAsync();

        // ToList copies the claims into a list, so the action holds a fixed snapshot rather than a
        // lazily evaluated sequence.
        dispatcher.Dispatch(new LoadUserAction
        {
            Claims = authenticationState.User.Claims.ToList(),
        });
    }
}
