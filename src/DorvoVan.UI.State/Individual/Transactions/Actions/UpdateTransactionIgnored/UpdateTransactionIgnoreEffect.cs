/*
 * Marks a transaction as ignored or included through the transactions service. The request's
 * Result then completes with a success flag and a message for the user. HandleRequestAsync sends
 * the command and only afterwards builds the message from the requested state, so a success
 * message exists only once the call has returned. HandleAsync maps API, cancellation and HTTP
 * failures into an ApiException for the error handler and OnError. OnError completes Result with
 * false and a failure message, while other exceptions fault Result and are rethrown.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.UpdateTransactionIgnored;

public class UpdateTransactionIgnoreEffect(
    IIndividualProvider individualProvider, 
    TransactionsServiceClient client, 
    IApiRequestErrorHandler apiRequestErrorHandler
    ) : IApiEffect<UpdateTransactionIgnoredActionRequest>
{
    private readonly IIndividualProvider _individualProvider = individualProvider;
    private readonly TransactionsServiceClient _client = client;
    private IApiRequestErrorHandler _apiRequestErrorHandler = apiRequestErrorHandler;

    public async Task HandleRequestAsync(UpdateTransactionIgnoredActionRequest action, 
        Fluxor.IDispatcher dispatcher)
    {
        // Depends only on the request, so it is built before the individual id is awaited.
        var command = new UpdateTransactionIgnoredCommand
        {
            Ignored = action.Ignored,
        };

        var individualId = await _individualProvider.GetIndividualId();
        await _client.UpdateTransactionIgnoreAsync(individualId, action.TransactionId, command);

        // The leading space separates the hint from the preceding sentence when the two are
        // joined.
        var tutorialSuffix = " Use the filters to view ignored transactions";
        // For example, Ignored=true with ActiveNotIgnoredFilter=true gives the ignore sentence
        // followed by the filter hint; with the filter flag false, the hint is left off.
        var hideTransactionStatusMessage =
            "This transaction will no longer affect your tax report." +
            (action.ActiveNotIgnoredFilter ? tutorialSuffix : "");
        var showTransactionStatusMessage =
            "This transaction is now included in your report calculations.";
        // The filter flag only changes the ignore message; the include message is always the same.
        var content = action.Ignored ? hideTransactionStatusMessage : showTransactionStatusMessage;
        
        action.Result.TrySetResult((true, content));
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, 
        UpdateTransactionIgnoredActionRequest action, Fluxor.IDispatcher dispatcher)
    {
        // The wording follows the requested direction, so Ignored=false gives "Unable to include
        // transaction."
        var actionText = action.Ignored ? "ignore" : "include";
        action.Result.TrySetResult((false, $"Unable to {actionText} transaction."));
        return ValueTask.CompletedTask;
    }

    bool Fluxor.IEffect.ShouldReactToAction(object action) =>
        action is UpdateTransactionIgnoredActionRequest;

    async Task Fluxor.IEffect.HandleAsync(object action, Fluxor.IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((UpdateTransactionIgnoredActionRequest)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasErrorCodeHandled =
                await _apiRequestErrorHandler.TryHandleError(ex, false);
            await (this as IApiEffect<UpdateTransactionIgnoredActionRequest>).OnError(ex,
                wasErrorCodeHandled, (UpdateTransactionIgnoredActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException exception)
        {
            // Timeout produces a TaskCanceledException with a TimeoutException as the
            // inner exception. Unfortunate, but we're currently operating outside of the
            // http pipeline.
            var wasTimeout = exception.InnerException is TimeoutException;
            // A timeout carries an inner TimeoutException and becomes 408; other cancellations
            // become 499.
            var ex = new ApiException(exception.Message, wasTimeout ? 408 : 499, exception);

            var wasErrorCodeHandled =
                await _apiRequestErrorHandler.TryHandleError(ex, false);
            await (this as IApiEffect<UpdateTransactionIgnoredActionRequest>).OnError(ex,
                wasErrorCodeHandled, (UpdateTransactionIgnoredActionRequest)action, dispatcher);
        }
        catch (HttpRequestException exception)
        {
            // A transport failure has no response status, so it is mapped to 500 for the shared
            // handler.
            var ex = new ApiException(exception.Message, 500, exception);
            var wasErrorCodeHandled =
                await _apiRequestErrorHandler.TryHandleError(ex, false);
            await (this as IApiEffect<UpdateTransactionIgnoredActionRequest>).OnError(ex,
                wasErrorCodeHandled, (UpdateTransactionIgnoredActionRequest)action, dispatcher);
        }
        catch (Exception ex)
        {
            ((UpdateTransactionIgnoredActionRequest)action).Result?.TrySetException(ex);
            // Rethrown after faulting Result, so the unexpected error reaches both the caller and
            // Fluxor.
            throw;
        }
    }
}
