/*
 * Fetches all discount codes from the billing service, converts each through the adapter into an
 * immutable list, and dispatches LoadDiscountCodesAction for the reducer to store. API errors,
 * cancellations and HTTP request errors are normalised to ApiException, given to the shared error
 * handler, then passed to the IApiEffect OnError. Unlike the creation effect, this request carries
 * no result to complete, and any other exception propagates out of HandleAsync unchanged.
 */
using System.Collections.Immutable;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Billing.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Global.Billing.Actions.LoadDiscountCodes;

public class LoadDiscountCodesEffect(
    IAdapter<DiscountCode, DiscountModel> adapter,
    BillingServiceClient client,
    IApiRequestErrorHandler apiRequestErrorHandler
) : IApiEffect<LoadDiscountCodesActionRequest>
{
    public async Task HandleRequestAsync(LoadDiscountCodesActionRequest action, IDispatcher dispatcher)
    {
        var discountCodes = await client.GetDiscountsAsync();
        dispatcher.Dispatch(
            new LoadDiscountCodesAction
            {
                DiscountCodes = discountCodes
                    .Select(a => adapter.ToLocal(a))
                    .ToImmutableList()
            });
    }

    bool IEffect.ShouldReactToAction(object action) => action is LoadDiscountCodesActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (LoadDiscountCodesActionRequest)action;
        try
        {
            await HandleRequestAsync(request, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasErrorCodeHandled = await apiRequestErrorHandler.TryHandleError(ex, false);
            // The class defines no OnError of its own, so the cast reaches the implementation
            // provided by IApiEffect.
            await ((IApiEffect<LoadDiscountCodesActionRequest>)this).OnError(ex, wasErrorCodeHandled, request, dispatcher);
        }
        catch (TaskCanceledException canceled)
        {
            // Same mapping as creation: a timeout inside the cancellation gives 408, anything else
            // 499.
            var statusCode = canceled.InnerException is TimeoutException ? 408 : 499;
            var ex = new ApiException(canceled.Message, statusCode, canceled);
            var wasErrorCodeHandled = await apiRequestErrorHandler.TryHandleError(ex, false);
            await ((IApiEffect<LoadDiscountCodesActionRequest>)this).OnError(ex, wasErrorCodeHandled, request, dispatcher);
        }
        catch (HttpRequestException httpError)
        {
            var ex = new ApiException(httpError.Message, 500, httpError);
            var wasErrorCodeHandled = await apiRequestErrorHandler.TryHandleError(ex, false);
            await ((IApiEffect<LoadDiscountCodesActionRequest>)this).OnError(ex, wasErrorCodeHandled, request, dispatcher);
        }
    }
}
