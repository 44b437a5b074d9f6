/*
 * This Fluxor effect handles purchase-update requests. It waits one second, then dispatches a
 * select-user request for the action's email so the selected user is loaded again. API,
 * cancellation and HTTP exceptions become an ApiException. That exception goes to the shared error
 * handler and then to OnError, which dispatches the failed action.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.State.Features.Support.Core.Actions.SelectUser;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.UpdateUserPurchase;

public class UpdateUserPurchaseEffect(
    IApiRequestErrorHandler apiRequestErrorHandler) : IApiEffect<UpdateUserPurchaseActionRequest>, IEffect
{
    public async Task HandleRequestAsync(UpdateUserPurchaseActionRequest action, IDispatcher dispatcher)
    {
        await Task.Delay(1000);
        dispatcher.Dispatch(new SelectUserActionRequest
        {
            EmailAddress = action.Email
        });
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, UpdateUserPurchaseActionRequest action,
        IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new UpdateUserPurchaseActionRequestFailed());
        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Fluxor calls this for every dispatched action, and only purchase-update requests go on to
    /// HandleAsync.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action)
    {
        return action is UpdateUserPurchaseActionRequest;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (UpdateUserPurchaseActionRequest)action;
        ApiException apiException;
        try
        {
            await HandleRequestAsync(request, dispatcher);
            return;
        }
        catch (ApiException e)
        {
            apiException = e;
        }
        catch (TaskCanceledException e)
        {
            // A timeout maps to 408 and any other cancellation to 499. Exception types not caught
            // here pass through unchanged.
            var statusCode = e.InnerException is TimeoutException ? 408 : 499;
            apiException = new ApiException(e.Message, statusCode, e);
        }
        catch (HttpRequestException e)
        {
            apiException = new ApiException(e.Message, 500, e);
        }

        var handled = await apiRequestErrorHandler.TryHandleError(apiException, false);
        // The failed action is dispatched whether or not the handler reports the error as handled.
        await ((IApiEffect<UpdateUserPurchaseActionRequest>)this).OnError(apiException, handled, request, dispatcher);
    }
}
