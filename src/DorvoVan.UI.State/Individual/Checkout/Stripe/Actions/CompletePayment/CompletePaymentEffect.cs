/*
 * Handles CompletePaymentActionRequest by calling the billing service with the current user's id
 * and the request's invoice and payment-intent ids. Fluxor calls HandleAsync, which runs
 * HandleRequestAsync. HandleAsync turns API, cancellation and HTTP failures into an ApiException,
 * passes it to the shared error handler and then to OnError. Both the success path and the
 * handled-error path dispatch CompletePaymentRequestCompletedAction and resolve the request's
 * Result, with true or false, so that awaiting callers learn the outcome.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using DorvoVan.UI.API.Clients;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Actions.CompletePayment;

public class CompletePaymentEffect(IUserIdentityResolver identityResolver, IState<UserState> userState, BillingServiceClient client,
    IApiRequestErrorHandler apiRequestErrorHandler) : IApiEffect<CompletePaymentActionRequest>, IEffect
{
    public async Task HandleRequestAsync(CompletePaymentActionRequest action,
        IDispatcher dispatcher)
    {
        var identity = identityResolver.GetUserId(userState.Value.Claims);
        
        var command = new CompletePaymentCommand()
        {
            InvoiceId = action.InvoiceId,
            PaymentIntentId = action.PaymentIntentId
        };
        
        await client.CompletePaymentAsync(identity, command);
        dispatcher.Dispatch(new CompletePaymentRequestCompletedAction());
        
        //resolve the task
        action.Result.TrySetResult(true);
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled,
        CompletePaymentActionRequest action, IDispatcher dispatcher)
    {
        // This is the same completed action as on success, so SubmitPaymentLoadingValue ends up
        // Loaded on error too; only Result tells the two cases apart.
        dispatcher.Dispatch(new CompletePaymentRequestCompletedAction());
        action.Result.TrySetResult(false);
        
        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action) => action is CompletePaymentActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        ApiException apiException;
        try
        {
            await HandleRequestAsync((CompletePaymentActionRequest)action, dispatcher);
            return;
        }
        catch (ApiException ex)
        {
            apiException = ex;
        }
        catch (TaskCanceledException ex)
        {
            // Timeouts map to 408 and other cancellations to 499.
            var statusCode = ex.InnerException is TimeoutException ? 408 : 499;
            apiException = new ApiException(ex.Message, statusCode, ex);
        }
        catch (HttpRequestException ex)
        {
            apiException = new ApiException(ex.Message, 500, ex);
        }
        catch (Exception ex)
        {
            ((CompletePaymentActionRequest)action).Result?.TrySetException(ex);
            // Other exceptions fault Result and are rethrown without any dispatch, which leaves
            // the loading flag as the request reducer set it.
            throw;
        }

        var wasErrorCodeHandled = await apiRequestErrorHandler.TryHandleError(apiException, false);
        await OnError(apiException, wasErrorCodeHandled, (CompletePaymentActionRequest)action, dispatcher);
    }
}
