/*
 * Handles a split request by sending an unmerge command for the transaction to the transactions
 * service. The outcome goes back through the request's completion source, and no follow-up actions
 * are dispatched. Fluxor calls HandleAsync for each action that passes ShouldReactToAction.
 * HandleAsync runs HandleRequestAsync and turns API, cancellation and HTTP failures into an
 * ApiException, which goes to the shared error handler and then to OnError. Any other exception
 * faults the completion source and is rethrown, so a caller awaiting Result sees the failure too.
 */
using DorvoVan.UI.State.Infrastructure.Effects;
using System.Threading.Tasks;
using DorvoVan.UI.API.Clients.TransactionsService;
using System;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using System.Net.Http;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.SplitTransaction;

public class SplitImportTransactionEffect : IApiEffect<SplitTransactionActionRequest>
{
    private readonly TransactionsServiceClient _client;
    private readonly IIndividualProvider _individualProvider;
    /// <summary>
    /// Passed every mapped failure before OnError runs, and its answer is forwarded to OnError as
    /// wasErrorCodeHandled.
    /// </summary>
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public SplitImportTransactionEffect(IIndividualProvider individualProvider,
        TransactionsServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(SplitTransactionActionRequest action,
        Fluxor.IDispatcher dispatcher)
    {
        // The unmerge call is scoped to this individual, so the id is resolved first on every
        // request.
        var individualId = await _individualProvider.GetIndividualId();

        var splitTxCommand = new UnmergeTransactionCommand
        {
            TransactionId = action.TransactionId,
        };
        await _client.UnMergeTransactionsAsync(individualId, splitTxCommand);

        // TrySetResult leaves an already completed source as it is instead of throwing. The tuple
        // pairs a success flag with a message for the caller.
        action.Result.TrySetResult((true, "Transaction has been split."));
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled,
        SplitTransactionActionRequest action, Fluxor.IDispatcher dispatcher)
    {
        // Failures also complete the source normally, with false, so the caller reads the outcome
        // from the tuple rather than catching an exception.
        action.Result.TrySetResult((false, "Unable to split transaction."));
        return ValueTask.CompletedTask;
    }

    bool Fluxor.IEffect.ShouldReactToAction(object action) =>
       action is SplitTransactionActionRequest;

    async Task Fluxor.IEffect.HandleAsync(object action, Fluxor.IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((SplitTransactionActionRequest)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasErrorCodeHandled =
                await _apiRequestErrorHandler.TryHandleError(ex, false);
            await (this as IApiEffect<SplitTransactionActionRequest>).OnError(ex,
                wasErrorCodeHandled, (SplitTransactionActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException exception)
        {
            // Timeout produces a TaskCanceledException with a TimeoutException as the
            // inner exception. Unfortunate, but we're currently operating outside of the
            // http pipeline.
            var wasTimeout = exception.InnerException is TimeoutException;
            // For example, a timeout carries an inner TimeoutException and maps to 408, while any
            // other cancellation maps to 499.
            var ex = new ApiException(exception.Message, wasTimeout ? 408 : 499, exception);

            var wasErrorCodeHandled =
                await _apiRequestErrorHandler.TryHandleError(ex, false);
            await (this as IApiEffect<SplitTransactionActionRequest>).OnError(ex,
                wasErrorCodeHandled, (SplitTransactionActionRequest)action, dispatcher);
        }
        catch (HttpRequestException exception)
        {
            // A transport failure has no response status, so it is reported as 500 to follow the
            // same handler and OnError path.
            var ex = new ApiException(exception.Message, 500, exception);
            var wasErrorCodeHandled =
                await _apiRequestErrorHandler.TryHandleError(ex, false);
            await (this as IApiEffect<SplitTransactionActionRequest>).OnError(ex,
                wasErrorCodeHandled, (SplitTransactionActionRequest)action, dispatcher);
        }
        catch (Exception ex)
        {
            ((SplitTransactionActionRequest)action).Result?.TrySetException(ex);
            // Rethrown after faulting the source, so both the awaiting caller and Fluxor see the
            // unexpected error.
            throw;
        }
    }
}
