/*
 * Handles a create-user request. After a one-second wait it reports success through the action's
 * OnSuccess callback, then dispatches a select-user request for the email. On an ApiException it
 * reports the failure through OnFail.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.State.Features.Support.Core.Actions.SelectUser;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.CreateUser;

public class CreateUserEffect(
    UserServiceClient client,
    IApiRequestErrorHandler apiRequestErrorHandler
    ) : IApiEffect<CreateUserActionRequest>
{
    private readonly UserServiceClient _client = client;
    private IApiRequestErrorHandler _apiRequestErrorHandler = apiRequestErrorHandler;
    public IApiRequestErrorHandler ApiRequestErrorHandler => _apiRequestErrorHandler;

    public async Task HandleRequestAsync(CreateUserActionRequest action, IDispatcher dispatcher)
    {
        await Task.Delay(1000);
        action.OnSuccess.Invoke("User created successfully");
        // The select request is keyed by the same email the create request carried.
        dispatcher.Dispatch(new SelectUserActionRequest
        {
            EmailAddress = action.Email
        });
    }
    
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, CreateUserActionRequest action, IDispatcher dispatcher)
    {
        // Only the callback is invoked here; no action is dispatched.
        action.OnFail.Invoke("Failed to create user");
        return ValueTask.CompletedTask;
    }
}
