/*
 * Looks up a user by email through the user service and, unlike the agent and individual effects,
 * keeps the result in the store: the response is converted by the adapter and dispatched as a
 * SelectUserAction. Every failure path ends in SelectUserActionRequestFailed. A null address
 * dispatches it directly without a service call. An API, cancellation or HTTP error is first
 * wrapped as an ApiException where needed and passed to the error handler, then OnError dispatches
 * it.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Support.Core.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.SelectUser;

public class SelectUserRequestEffect : IApiEffect<SelectUserActionRequest>
{
    private readonly UserServiceClient _client;
    private readonly IAdapter<SelectedUser, ApplicationUserDto> _adapter;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public async Task HandleRequestAsync(SelectUserActionRequest action, IDispatcher dispatcher)
    {
        // Only null is rejected here; a blank address is not caught and is sent as an empty string
        // after trimming.
        if (action.EmailAddress is null)
        {
            dispatcher.Dispatch(new SelectUserActionRequestFailed());
            return;
        }
        // Trimmed and lowercased, so an entry with surrounding spaces or capitals is sent in
        // trimmed lowercase form.
        string emailAddress = action.EmailAddress.Trim().ToLower();
        ApplicationUserDto response = await _client.GetUserByEmailAsync(emailAddress);
        // The adapter's ToLocal turns the service response into the SelectedUser that the reducer
        // stores.
        dispatcher.Dispatch(new SelectUserAction { SelectedUser = _adapter.ToLocal(response) });
    }

    /// <summary>
    /// The exception and the handled flag are both ignored; the failed action is always dispatched.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, SelectUserActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new SelectUserActionRequestFailed());
        return ValueTask.CompletedTask;
    }

    public SelectUserRequestEffect(UserServiceClient client, IAdapter<SelectedUser, ApplicationUserDto> adapter, IApiRequestErrorHandler apiRequestErrorHandler)
    {
        this._client = client;
        this._adapter = adapter;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    #region IEffect Methods

    bool IEffect.ShouldReactToAction(object action) =>
        action is SelectUserActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((SelectUserActionRequest)action, dispatcher);
        }
        catch (ApiException ex)
        {
            bool errorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, errorCodeHandled, (SelectUserActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A cancellation whose inner exception is a TimeoutException becomes status 408; any
            // other cancellation becomes 499.
            bool isTimeout = ex.InnerException is TimeoutException;
            var statusCode = isTimeout ? 408 : 499;
            var apiException = new ApiException(ex.Message, statusCode, ex);
            bool errorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, errorCodeHandled, (SelectUserActionRequest)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // Other HTTP failures are reported to the error handler as status 500.
            var apiException = new ApiException(ex.Message, 500, ex);
            bool errorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, errorCodeHandled, (SelectUserActionRequest)action, dispatcher);
        }
    }

    #endregion
}
