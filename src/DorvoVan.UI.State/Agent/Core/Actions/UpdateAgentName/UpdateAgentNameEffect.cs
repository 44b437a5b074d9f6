/*
 * Renames the current agent. The requested names and the AgentId held in AgentState are sent to
 * the user service. The names the service returns are then dispatched as an UpdateAgentNameAction,
 * and the request's Result is set to true. API errors, cancellations and HTTP failures become
 * ApiException status codes, go to the shared error handler, and then OnError sets Result to
 * false. Any other exception is placed on Result and rethrown. A caller awaiting Result therefore
 * learns the outcome from this effect.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.State.Features.Agent.Core.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Agent.Core.Actions.UpdateAgentName;

public class UpdateAgentNameEffect : IApiEffect<UpdateAgentNameActionRequest>
{
    private readonly IState<AgentState> _agentState;
    private readonly UserServiceClient _client;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public UpdateAgentNameEffect(
        IState<AgentState> agentState,
        UserServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _agentState = agentState;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(UpdateAgentNameActionRequest action, IDispatcher dispatcher)
    {
        var editAgentModel = new EditAgentCommand
        {
            FirstName = action.FirstName,
            LastName = action.LastName
        };

        // Relies on AgentState already being loaded, so that AgentId refers to the current agent.
        var agent = await _client.EditAgentAsync(_agentState.Value.AgentId, editAgentModel);

        if (agent is not null)
        {
            // State receives the names as the service returned them, not the ones that were
            // requested.
            dispatcher.Dispatch(new UpdateAgentNameAction
            {
                FirstName = agent.FirstName,
                LastName = agent.LastName
            });
            
            // TrySetResult does not throw if Result has already been completed.
            action.Result.TrySetResult(true);
        }
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, UpdateAgentNameActionRequest action, IDispatcher dispatcher)
    {
        // Result becomes false whether or not the shared handler dealt with the error.
        action.Result.TrySetResult(false);
        
        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action)
        => action is UpdateAgentNameActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((UpdateAgentNameActionRequest) action, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasHandled, (UpdateAgentNameActionRequest) action, dispatcher);
        }
        catch (TaskCanceledException canceled)
        {
            // A cancellation wrapping a TimeoutException maps to 408; any other cancellation maps
            // to 499.
            var isTimeout = canceled.InnerException is TimeoutException;
            var ex = new ApiException(canceled.Message, isTimeout ? 408 : 499, canceled);
            var wasHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasHandled, (UpdateAgentNameActionRequest) action, dispatcher);
        }
        catch (HttpRequestException requestException)
        {
            // Transport failures map to status 500.
            var ex = new ApiException(requestException.Message, 500, requestException);
            var wasHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasHandled, (UpdateAgentNameActionRequest) action, dispatcher);
        }
        catch (Exception e)
        {
            ((UpdateAgentNameActionRequest) action).Result?.TrySetException(e);
            // The exception is rethrown after Result is faulted, so both the awaiting caller and
            // Fluxor see it.
            throw;
        }
    }
}
