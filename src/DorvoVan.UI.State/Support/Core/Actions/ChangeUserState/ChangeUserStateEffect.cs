/*
 * Handles a user lock or unlock request by calling the user service. Lock disables the user by
 * UserId and any other value enables them. The success message then goes through the action's
 * OnSuccess callback, and a select-user request for the same email follows. On an ApiException,
 * OnError reports through OnFail and dispatches the failure action, whose reducer sets loading
 * back to Loaded.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.State.Features.Support.Core.Actions.SelectUser;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.ChangeUserState;

public class ChangeUserStateEffect(
    UserServiceClient client,
    IApiRequestErrorHandler apiRequestErrorHandler
    ) : IApiEffect<ChangeUserStateActionRequest>
{
    private readonly UserServiceClient _client = client;
    private IApiRequestErrorHandler _apiRequestErrorHandler = apiRequestErrorHandler;
    public IApiRequestErrorHandler ApiRequestErrorHandler => _apiRequestErrorHandler;

    public async Task HandleRequestAsync(ChangeUserStateActionRequest action, IDispatcher dispatcher)
    {
        // Only Lock takes this branch; every other UserStateAction value enables the user.
        if (action.Action == Enums.UserStateAction.Lock)
        {
            await _client.DisableUserAsync(action.UserId);
        }
        else
        {
            await _client.EnableUserAsync(action.UserId);
        }

        // The wording uses the same Lock test as the branch, so Lock gives "User successfully
        // locked." and any other value gives "unlocked".
        action.OnSuccess.Invoke($"User successfully {(action.Action == Enums.UserStateAction.Lock ? "locked" : "unlocked")}.");
        // This is reached only when the service call above completed without throwing.
        dispatcher.Dispatch(new SelectUserActionRequest
        {
            EmailAddress = action.Email
        });
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, ChangeUserStateActionRequest action, IDispatcher dispatcher)
    {
        action.OnFail.Invoke($"Failed to {(action.Action == Enums.UserStateAction.Lock ? "lock" : "unlock")} user.");
        dispatcher.Dispatch(new ChangeUserStateActionRequestFailed
        {
        });
        return ValueTask.CompletedTask;
    }
}
