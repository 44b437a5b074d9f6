/*
 * Effect that calls the user service to unlink an external authentication method for the user id
 * taken from stored claims, then dispatches RemoveExternalAuthenticationMethodAction so its
 * reducer drops the method from state; an API exception instead dispatches the failed action.
 */
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using Fluxor;
using UserState = DorvoVan.UI.State.Features.User.Core.Store.UserState;

namespace DorvoVan.UI.State.Features.User.Core.Actions.RemoveExternalAuthenticationMethod;

public class RemoveExternalAuthenticationMethodEffect(
    IUserIdentityResolver identityResolver,
    IState<UserState> userState,
    UserServiceClient client,
    IApiRequestErrorHandler? apiRequestErrorHandler
) : IApiEffect<RemoveExternalAuthenticationMethodRequestAction>
{
    public IApiRequestErrorHandler? ApiRequestErrorHandler => apiRequestErrorHandler;

    public async Task HandleRequestAsync(
        RemoveExternalAuthenticationMethodRequestAction action,
        IDispatcher dispatcher
    )
    {
        // A null or empty provider ends here with no API call and no follow-up action.
        if (string.IsNullOrEmpty(action.AuthenticationMethod.Provider)) return;

        await client.RemoveExternalAuthenticationMethodAsync(
            identityResolver.GetUserId(userState.Value.Claims),
            action.AuthenticationMethod.Provider,
            action.AuthenticationMethod.Key
        );

        // Dispatched only once the API call has completed without throwing.
        dispatcher.Dispatch(new RemoveExternalAuthenticationMethodAction
        {
            AuthenticationMethod = action.AuthenticationMethod,
        });
    }

    /// <summary>
    /// Dispatching the failed action lets its reducer set UserSettingsLoadingValue back to Loaded
    /// while leaving the method list unchanged.
    /// </summary>
    public ValueTask OnError(
        ApiException ex,
        bool wasErrorCodeHandled,
        RemoveExternalAuthenticationMethodRequestAction action,
        IDispatcher dispatcher
    )
    {
        dispatcher.Dispatch(new RemoveExternalAuthenticationMethodFailedAction());
        return ValueTask.CompletedTask;
    }
}
