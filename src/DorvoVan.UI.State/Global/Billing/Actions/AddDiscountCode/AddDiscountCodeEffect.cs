/*
 * Handles a discount-code creation request. It sends the code and percentage to the billing
 * service, converts the response through the adapter, and dispatches AddDiscountCodeAction so the
 * reducer stores it. API errors, cancellations and HTTP request errors are turned into
 * ApiException and passed to the shared error handler, then to OnError, which dispatches
 * AddDiscountCodeRequestFailed. Result is completed with true or false on these paths, so an
 * awaiting caller is released either way.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Billing.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Global.Billing.Actions.AddDiscountCode;

public class AddDiscountCodeEffect(
    BillingServiceClient client,
    IAdapter<DiscountCode, DiscountModel> adapter,
    IApiRequestErrorHandler apiRequestErrorHandler
) : IApiEffect<AddDiscountCodeActionRequest>
{
    public async Task HandleRequestAsync(AddDiscountCodeActionRequest action, IDispatcher dispatcher)
    {
        var command = new CreateDiscountCommand {Code = action.Code, Percentage = action.Percent};
        var response = await client.CreateDiscountAsync(command);
        
        dispatcher.Dispatch(
            new AddDiscountCodeAction
            {
                DiscountCode = adapter.ToLocal(response)
            });
        // Completed only after the dispatch call, so a caller that receives true knows the new
        // code has already been dispatched.
        action.Result?.TrySetResult(true);
    }

    public ValueTask OnError(
        ApiException ex,
        bool wasErrorCodeHandled,
        AddDiscountCodeActionRequest action,
        IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new AddDiscountCodeRequestFailed());
        action.Result?.TrySetResult(false);
        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action) => action is AddDiscountCodeActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (AddDiscountCodeActionRequest)action;
        try
        {
            await HandleRequestAsync(request, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasErrorCodeHandled = await apiRequestErrorHandler.TryHandleError(ex, false);
            await ((IApiEffect<AddDiscountCodeActionRequest>)this).OnError(ex, wasErrorCodeHandled, request, dispatcher);
        }
        catch (TaskCanceledException canceled)
        {
            // A TimeoutException inside the cancellation marks a timeout and maps to 408; any
            // other cancellation maps to 499.
            var statusCode = canceled.InnerException is TimeoutException ? 408 : 499;
            var ex = new ApiException(canceled.Message, statusCode, canceled);
            var wasErrorCodeHandled = await apiRequestErrorHandler.TryHandleError(ex, false);
            await ((IApiEffect<AddDiscountCodeActionRequest>)this).OnError(ex, wasErrorCodeHandled, request, dispatcher);
        }
        catch (HttpRequestException httpError)
        {
            // HTTP request errors are reported as status 500.
            var ex = new ApiException(httpError.Message, 500, httpError);
            var wasErrorCodeHandled = await apiRequestErrorHandler.TryHandleError(ex, false);
            await ((IApiEffect<AddDiscountCodeActionRequest>)this).OnError(ex, wasErrorCodeHandled, request, dispatcher);
        }
        catch (Exception error)
        {
            // Any other exception faults Result so awaiters do not hang, then is rethrown with its
            // stack intact.
            request.Result?.TrySetException(error);
            throw;
        }
    }
}
