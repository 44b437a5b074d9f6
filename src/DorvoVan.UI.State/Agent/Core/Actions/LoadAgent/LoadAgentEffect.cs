/*
 * Loads the signed-in agent: the agent id is resolved from the user state's claims, the agent is
 * fetched from the user service, and a LoadAgentAction carrying its id and names is dispatched. If
 * the id cannot be resolved, nothing is fetched or dispatched. Fluxor uses the explicit IEffect
 * members. ShouldReactToAction selects the request type, and HandleAsync wraps the request. It
 * turns API errors, cancellations and HTTP failures into ApiException status codes, passes each to
 * the shared error handler, then to the interface's OnError.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using AgentUserType = DorvoVan.UI.Infrastructure.Security.Common.UserType.Agent;
using UserState = DorvoVan.UI.State.Features.User.Core.Store.UserState;

namespace DorvoVan.UI.State.Features.Agent.Core.Actions.LoadAgent;

public class LoadAgentEffect : IApiEffect<LoadAgentRequestAction>
{
    private readonly IState<UserState> _userState;
    private readonly IAccountTypeIdentityResolver<AgentUserType> _typeIdentityResolver;
    private readonly UserServiceClient _client;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public LoadAgentEffect(
        IState<UserState> userState,
        IAccountTypeIdentityResolver<AgentUserType> typeIdentityResolver,
        UserServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _userState = userState;
        _typeIdentityResolver = typeIdentityResolver;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(LoadAgentRequestAction action, IDispatcher dispatcher)
    {
        // Claims are read from the current UserState when the request is handled.
        var agentId = GetAgentId();
        
        // Returning here dispatches nothing, so AgentState keeps the Loading value set by the
        // request reducer.
        if (agentId is null)
            return;
        
        // The null check above guarantees the cast has a value.
        var agent = await _client.GetAgentAsync((Guid) agentId);

        dispatcher.Dispatch(new LoadAgentAction
        {
            AgentId = agent.Id,
            FirstName = agent.FirstName,
            LastName = agent.LastName
        });
    }

    /// <summary>
    /// Any exception thrown by the resolver is turned into null, so a failed lookup ends the
    /// request instead of throwing.
    /// </summary>
    private Guid? GetAgentId()
    {
        try
        {
            return _typeIdentityResolver.GetId(_userState.Value.Claims);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Fluxor calls this to decide which dispatched actions reach HandleAsync.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action)
        => action is LoadAgentRequestAction;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        // OnError is not declared on this class, so it is reached through an interface-typed
        // reference.
        IApiEffect<LoadAgentRequestAction> apiEffect = this;

        try
        {
            // Exceptions other than the three types caught below propagate to Fluxor unchanged.
            await HandleRequestAsync((LoadAgentRequestAction) action, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await apiEffect.OnError(ex, wasHandled, (LoadAgentRequestAction) action, dispatcher);
        }
        catch (TaskCanceledException canceled)
        {
            // A cancellation wrapping a TimeoutException becomes status 408; any other
            // cancellation becomes 499.
            var isTimeout = canceled.InnerException is TimeoutException;
            var ex = new ApiException(canceled.Message, isTimeout ? 408 : 499, canceled);
            var wasHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await apiEffect.OnError(ex, wasHandled, (LoadAgentRequestAction) action, dispatcher);
        }
        catch (HttpRequestException requestException)
        {
            // Transport failures are reported as status 500, keeping the original exception as the
            // inner one.
            var ex = new ApiException(requestException.Message, 500, requestException);
            var wasHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await apiEffect.OnError(ex, wasHandled, (LoadAgentRequestAction) action, dispatcher);
        }
    }
}
