/*
 * Selects an agent account from an email address: the request is handled by looking the agent up
 * through the user service and navigating to that agent's account with its user id and id. An
 * ApiException, a cancelled request or an HttpRequestException is caught in HandleAsync and
 * wrapped as an ApiException with a status code where needed. It is then given to the shared error
 * handler and passed to OnError, which dispatches the failed action so the reducer ends the
 * loading state.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Infrastructure.Security.Extensions;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using Microsoft.AspNetCore.Components;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.SelectAgent;

using Agent = DorvoVan.UI.API.Clients.UserService.Agent;

public class SelectAgentEffect : IApiEffect<SelectAgentActionRequest>
{
    private NavigationManager _navigator;
    private readonly UserServiceClient _client;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public async Task HandleRequestAsync(SelectAgentActionRequest action, IDispatcher dispatcher)
    {
        // Trimmed and lowercased before the call, so an entry with surrounding spaces or capitals
        // is sent in trimmed lowercase form.
        string emailAddress = action.EmailAddress.Trim().ToLower();
        Agent response = await _client.GetAgentByEmailAsync(emailAddress);

        // Nothing is dispatched on success, so LoadingValue stays Loading as set by the request
        // reducer.
        _navigator.SelectAgentAccount(response.AgentUserId, response.Id.ToString());
    }

    /// <summary>
    /// The failed action is dispatched whether or not the error handler reported the code as
    /// handled.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, SelectAgentActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new SelectAgentActionRequestFailed());
        return ValueTask.CompletedTask;
    }

    public SelectAgentEffect(NavigationManager navigator, UserServiceClient client, IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _navigator = navigator;
        this._client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    #region IEffect Methods

    bool IEffect.ShouldReactToAction(object action) =>
        action is SelectAgentActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((SelectAgentActionRequest)action, dispatcher);
        }
        catch (ApiException ex)
        {
            bool errorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, errorCodeHandled, (SelectAgentActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A cancellation whose inner exception is a TimeoutException becomes status 408; any
            // other cancellation becomes 499.
            bool isTimeout = ex.InnerException is TimeoutException;
            var statusCode = isTimeout ? 408 : 499;
            var apiException = new ApiException(ex.Message, statusCode, ex);
            bool errorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, errorCodeHandled, (SelectAgentActionRequest)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            var apiException = new ApiException(ex.Message, 500, ex);
            bool errorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, errorCodeHandled, (SelectAgentActionRequest)action, dispatcher);
        }
    }

    #endregion

}
