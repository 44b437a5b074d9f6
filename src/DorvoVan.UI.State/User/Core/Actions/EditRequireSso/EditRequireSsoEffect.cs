/*
 * Carries out a request to turn required SSO on or off for the current user, after the request
 * reducer has marked user settings Loading. HandleRequestAsync sends a RequireSsoCommand with the
 * password pair through the user service client, for the user id resolved from the claims in the
 * current UserState, then dispatches EditRequireSsoAction. HandleAsync wraps that call and turns
 * API, cancellation and HTTP failures into an ApiException. It passes that exception first to the
 * shared error handler and then to OnError, which dispatches EditRequireSsoFailedAction so the
 * loading flag is cleared.
 */
using System.Diagnostics.CodeAnalysis;
using DorvoVan.UI.API.Clients;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using UserState = DorvoVan.UI.State.Features.User.Core.Store.UserState;

namespace DorvoVan.UI.State.Features.User.Core.Actions.EditRequireSso;

[ExcludeFromCodeCoverage]
public class EditRequireSsoEffect : IApiEffect<EditRequireSsoRequestAction>
{
    private readonly IUserIdentityResolver _identityResolver;
    private readonly IState<UserState> _userState;
    private readonly UserServiceClient _client;
    /// <summary>
    /// Gets the first look at every caught failure, and its answer reaches OnError as
    /// wasErrorCodeHandled.
    /// </summary>
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public async Task HandleRequestAsync(EditRequireSsoRequestAction action, IDispatcher dispatcher)
    {
        // With no password nothing is sent and the failed action is dispatched, so the loading flag
        // set by the request reducer is cleared.
        if (string.IsNullOrEmpty(action.Password))
        {
            dispatcher.Dispatch(new EditRequireSsoFailedAction());
            return;
        }

        // ConfirmPassword is forwarded as given, with no comparison against Password here.
        var command = new RequireSsoCommand()
        {
            Password = action.Password,
            ConfirmPassword = action.ConfirmPassword,
        };
        // If the call throws, the success dispatch below is skipped and the exception goes to
        // HandleAsync, which routes it to OnError.
        await _client.RequireSsoAsync(_identityResolver.GetUserId(_userState.Value.Claims), action.Enable, command);

        // Requiring SSO turns password login off, so EditRequireSsoAction carries the inverse of
        // the requested Enable value and the reducer sets PasswordEnabled from it.
        dispatcher.Dispatch(new EditRequireSsoAction { Enable = !action.Enable });
    }

    /// <summary>
    /// Ignores the exception and wasErrorCodeHandled and only dispatches the failed action, so the
    /// failed reducer sets Loaded and leaves PasswordEnabled as it was.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, EditRequireSsoRequestAction action,
        IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new EditRequireSsoFailedAction());
        return ValueTask.CompletedTask;
    }
    
    public EditRequireSsoEffect(IUserIdentityResolver identityResolver, IState<UserState> userState, UserServiceClient client, IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _identityResolver = identityResolver;
        _userState = userState;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }
    
    /// <summary>
    /// Fluxor asks every effect about each dispatched action, and only EditRequireSsoRequestAction
    /// is let through to HandleAsync.
    /// </summary>
    [ExcludeFromCodeCoverage]
    bool IEffect.ShouldReactToAction(object action) => action is EditRequireSsoRequestAction;
    [ExcludeFromCodeCoverage]
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        // Exceptions of any type other than the three caught below propagate out, and no failed
        // action is dispatched for them, so settings stay in Loading.
        try
        {
            await HandleRequestAsync((EditRequireSsoRequestAction)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasHandled = await _apiRequestErrorHandler.TryHandleError(ex);
            await (this as IApiEffect<EditRequireSsoRequestAction>).OnError(ex, wasHandled, (EditRequireSsoRequestAction)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A cancellation whose inner exception is a TimeoutException, such as an HttpClient
            // timeout, becomes status 408, and any other cancellation becomes 499.
            var timeout = ex.InnerException is TimeoutException;
            var apiEx = new ApiException(ex.Message, timeout ? 408 : 499, ex);
            var wasHandled = await _apiRequestErrorHandler.TryHandleError(apiEx);
            await (this as IApiEffect<EditRequireSsoRequestAction>).OnError(apiEx, wasHandled, (EditRequireSsoRequestAction)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // HTTP request failures have no response status of their own, so they are reported as
            // 500.
            var apiEx = new ApiException(ex.Message, 500, ex);
            var wasHandled = await _apiRequestErrorHandler.TryHandleError(apiEx);
            await (this as IApiEffect<EditRequireSsoRequestAction>).OnError(apiEx, wasHandled, (EditRequireSsoRequestAction)action, dispatcher);
        }
    }
}
