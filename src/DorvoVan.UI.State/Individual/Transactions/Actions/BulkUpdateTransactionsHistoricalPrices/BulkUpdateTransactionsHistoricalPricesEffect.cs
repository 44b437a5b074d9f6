/*
 * Saves historical prices in bulk for the current individual: each entry of the request's
 * TransactionHistoricalPrices is converted by the adapter, and all are sent in one command. On
 * success, it dispatches the action that sets the warnings loading value to Loaded and completes
 * Result with true. HandleAsync maps API, cancellation and HTTP failures to an ApiException and
 * passes it to the error handler; OnError then dispatches the failure action and completes Result
 * with false. Any other exception faults Result and is rethrown.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Extensions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.BulkUpdateTransactionsHistoricalPrices;

public class BulkUpdateTransactionsHistoricalPricesEffect : IApiEffect<BulkUpdateTransactionsHistoricalPricesActionRequest>
{
    private readonly TransactionsServiceClient _client;
    private readonly IIndividualProvider _individualProvider;
    private readonly IAdapter<TransactionPriceItem, TransactionPriceItemModel> _adapter;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public async Task HandleRequestAsync(BulkUpdateTransactionsHistoricalPricesActionRequest action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();

        // ToList runs every ToRemote conversion before the client call, so a conversion failure
        // stops the request before anything is sent.
        var command = new BulkUpdateHistoricalPricesCommand()
        {
            HistoricalPrices = action.TransactionHistoricalPrices.Select(o =>
             {
                 return _adapter.ToRemote(o);
             }).ToList()
        };

        await _client.BulkUpdateTransactionsHistoricalPricesAsync(individualId, command);

        dispatcher.Dispatch(new BulkUpdateTransactionsHistoricalPricesAction());

        // Result may be null; then the outcome shows only through the dispatched action.
        action.Result?.TrySetResult(true);
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, BulkUpdateTransactionsHistoricalPricesActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new BulkUpdateTransactionsHistoricalPricesActionRequestFailed());

        // A caller awaiting Result sees false here rather than an exception.
        action.Result?.TrySetResult(false);

        return ValueTask.CompletedTask;
    }

    public BulkUpdateTransactionsHistoricalPricesEffect(
     TransactionsServiceClient client,
     IIndividualProvider individualProvider,
     IAdapter<TransactionPriceItem, TransactionPriceItemModel> adapter,
     IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _client = client;
        _individualProvider = individualProvider;
        _adapter = adapter;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    bool IEffect.ShouldReactToAction(object action) =>
        action is BulkUpdateTransactionsHistoricalPricesActionRequest;
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        ApiException ex;

        try
        {
            await HandleRequestAsync((BulkUpdateTransactionsHistoricalPricesActionRequest)action, dispatcher);
        }
        catch (ApiException e)
        {
            ex = e;
            var wasHandled = await _apiRequestErrorHandler.TryHandleError(ex);
            await OnError(ex, wasHandled, (BulkUpdateTransactionsHistoricalPricesActionRequest)action, dispatcher);
        }

        // HttpClient timeout
        catch (TaskCanceledException e)
        {
            // Example: an HttpClient timeout carries a TimeoutException inner exception and maps
            // to 408; a cancellation without one maps to 499.
            var isTimeoutException = e.InnerException is TimeoutException;

            var statusCode = isTimeoutException ? 408 : 499;

            ex = new ApiException(e.Message, statusCode, e);

            var wasHandled = await _apiRequestErrorHandler.TryHandleError(ex);

            await OnError(ex, wasHandled, (BulkUpdateTransactionsHistoricalPricesActionRequest)action, dispatcher);
        }

        // Connectivity issues
        catch (HttpRequestException e)
        {
            // Connection failures are reported as status 500.
            ex = new ApiException(e.Message, 500, e);

            var wasHandled = await _apiRequestErrorHandler.TryHandleError(ex);

            await OnError(ex, wasHandled, (BulkUpdateTransactionsHistoricalPricesActionRequest)action, dispatcher);
        }

        catch (Exception e)
        {
            ((BulkUpdateTransactionsHistoricalPricesActionRequest)action).Result?.TrySetException(e);
            // No failure action is dispatched on this path; Result is faulted with the original
            // exception, and the exception is rethrown to HandleAsync's caller.
            throw;
        }
    }
}
