/*
 * Handles a row-number request for one transaction. It builds a filter query from the request,
 * looks up the current individual's id and asks the transactions service for that transaction's
 * row number. It then dispatches the result and completes the request's Result with true. API,
 * cancellation and HTTP failures are each turned into an ApiException and passed first to the
 * shared error handler and then to OnError, which dispatches a failure action and completes Result
 * with false. Any other exception faults Result and is rethrown. Separate reducers consume the
 * request, success and failure actions to track loading state and stored row numbers.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Security.Claims;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Transactions.Extensions;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionRowNumber;

/// <summary>
/// Dispatched by OnError; its reducer removes any row number stored for this transaction id.
/// </summary>
public record LoadTransactionRowNumberRequestFailed(long TransactionId);

public class LoadTransactionRowNumberEffect : IApiEffect<LoadTransactionRowNumberActionRequest>, IEffect
{
    private readonly TransactionsServiceClient _txClient;
    private readonly IIndividualProvider _individualProvider;
    private DorvoVan.UI.API.Clients.Abstractions.IApiRequestErrorHandler _apiRequestErrorHandler;

    /// <summary>
    /// Covers only the success path; anything it throws is caught and mapped in
    /// IEffect.HandleAsync, so Result ends as true, false or faulted.
    /// </summary>
    public async Task HandleRequestAsync(LoadTransactionRowNumberActionRequest action, IDispatcher dispatcher)
    {
        // Create a query to get the row number
        var query = new GetTransactionRowNumberQuery();

        // Get the query based on the UI
        action.UpdateTransactionFiltersQuery(query);

        // Get the users individual id
        var individualId = await _individualProvider.GetIndividualId();

        // The returned RowNumber is narrowed to int when the success action is built below.
        var result = await _txClient.GetTransactionRowNumberAsync(
            individualId: individualId,
            transactionId: action.TransactionId,
            query: query
        );

        // Dispatch that the row number has been returned and stored
        dispatcher.Dispatch(
            new LoadTransactionRowNumberAction(
                TransactionId: result.TransactionId,
                TransactionRowNumber: (int)result.RowNumber
            )
        );

        // Indicate that we loaded the transaction
        action.Result.TrySetResult(true);
    }

    /// <summary>
    /// Dispatches the failure action and sets Result to false whatever the value of
    /// wasErrorCodeHandled.
    /// </summary>
    public ValueTask OnError(
        DorvoVan.UI.API.Clients.Exceptions.ApiException ex,
        bool wasErrorCodeHandled,
        LoadTransactionRowNumberActionRequest action,
        IDispatcher dispatcher)
    {
        // Dispatch that we have failed to load the transaction row number
        dispatcher.Dispatch(new LoadTransactionRowNumberRequestFailed(action.TransactionId));

        // Indicate that we failed to load the transaction
        action.Result.TrySetResult(false);

        return ValueTask.CompletedTask;
    }

    public LoadTransactionRowNumberEffect(
        TransactionsServiceClient txClient,
        IIndividualProvider individualProvider,
        DorvoVan.UI.API.Clients.Abstractions.IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _txClient = txClient;
        _individualProvider = individualProvider;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    /// <summary>
    /// Only row-number requests pass this filter, which is what makes the casts in HandleAsync
    /// valid.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action) => action is LoadTransactionRowNumberActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((LoadTransactionRowNumberActionRequest)action, dispatcher);
        }
        catch (DorvoVan.UI.API.Clients.Exceptions.ApiException apiException)
        {
            var handled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, handled, (LoadTransactionRowNumberActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException canceledException)
        {
            // A timeout maps to 408, any other cancellation to 499
            var isTimeout = canceledException.InnerException is TimeoutException;
            var apiException = new DorvoVan.UI.API.Clients.Exceptions.ApiException(
                canceledException.Message, isTimeout ? 408 : 499, canceledException);
            var handled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, handled, (LoadTransactionRowNumberActionRequest)action, dispatcher);
        }
        catch (HttpRequestException httpException)
        {
            // Transport-level HTTP failures carry no service status, so they are reported to the
            // error handler as status 500.
            var apiException = new DorvoVan.UI.API.Clients.Exceptions.ApiException(
                httpException.Message, 500, httpException);
            var handled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, handled, (LoadTransactionRowNumberActionRequest)action, dispatcher);
        }
        catch (Exception exception)
        {
            ((LoadTransactionRowNumberActionRequest)action).Result?.TrySetException(exception);
            // Result is faulted before rethrowing, so a caller awaiting it sees the same exception
            // rather than waiting forever.
            throw;
        }
    }
}
