/*
 * Closes the signed-in user's account and reports the outcome to whoever awaits the request's
 * Result. The user id comes from the claims in the current user state and is sent to the user
 * service. On success Result completes with true. API errors, cancellations and HTTP failures are
 * turned into an ApiException, passed to the shared error handler and then to OnError, which
 * completes Result with false. Any other exception faults Result and is rethrown.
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

namespace DorvoVan.UI.State.Features.User.Core.Actions.DeleteUserAccount;

[ExcludeFromCodeCoverage]
public class DeleteUserAccountEffect : IApiEffect<DeleteUserAccountActionRequest>
{
    private readonly IUserIdentityResolver _identityResolver;
    private readonly IState<UserState> _userState;
    private readonly UserServiceClient _client;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    /// <summary>
    /// Reports success only through Result; no action is dispatched, so state is left unchanged.
    /// </summary>
    public async Task HandleRequestAsync(DeleteUserAccountActionRequest action, IDispatcher dispatcher)
    {
        // The user id is read from the state at call time; if this call throws, the line below
        // never runs and Result is completed by a catch block instead.
        await _client.CloseAccountAsync(_identityResolver.GetUserId(_userState.Value.Claims));

        action.Result.TrySetResult(true);
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, DeleteUserAccountActionRequest action,
        IDispatcher dispatcher)
    {
        // TrySetResult is used so a Result that is already completed does not throw.
        action.Result.TrySetResult(false);
        return ValueTask.CompletedTask;
    }
    
    public DeleteUserAccountEffect(IUserIdentityResolver identityResolver, IState<UserState> userState, UserServiceClient client, IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _identityResolver = identityResolver;
        _userState = userState;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }
    
    [ExcludeFromCodeCoverage]
    bool IEffect.ShouldReactToAction(object action) => action is DeleteUserAccountActionRequest;
    [ExcludeFromCodeCoverage]
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((DeleteUserAccountActionRequest)action, dispatcher);
        }
        catch (ApiException ex)
        {
            // The error handler is awaited first, and its answer becomes wasErrorCodeHandled;
            // OnError here ignores it and always reports false.
            var wasHandled = await _apiRequestErrorHandler.TryHandleError(ex);
            await (this as IApiEffect<DeleteUserAccountActionRequest>).OnError(ex, wasHandled, (DeleteUserAccountActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A cancellation wrapping a TimeoutException becomes status 408; any other
            // cancellation becomes 499.
            var timeout = ex.InnerException is TimeoutException;
            var apiEx = new ApiException(ex.Message, timeout ? 408 : 499, ex);
            var wasHandled = await _apiRequestErrorHandler.TryHandleError(apiEx);
            await (this as IApiEffect<DeleteUserAccountActionRequest>).OnError(apiEx, wasHandled, (DeleteUserAccountActionRequest)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // Transport failures have no HTTP response, so they are given status 500.
            var apiEx = new ApiException(ex.Message, 500, ex);
            var wasHandled = await _apiRequestErrorHandler.TryHandleError(apiEx);
            await (this as IApiEffect<DeleteUserAccountActionRequest>).OnError(apiEx, wasHandled, (DeleteUserAccountActionRequest)action, dispatcher);
        }
        catch (Exception ex)
        {
            ((DeleteUserAccountActionRequest)action).Result?.TrySetException(ex);
            // Unexpected exceptions skip the error handler and OnError; Result is faulted when
            // present, then the exception is rethrown.
            throw;
        }
    }
}
