/*
 * Fluxor effect that deletes one transaction by id for the current individual and reports the
 * outcome as a (success, message) tuple through the request's TaskCompletionSource. HandleAsync
 * casts the action and runs HandleRequestAsync. It turns API, cancellation and HTTP failures into
 * an ApiException that goes first to the shared error handler and then to OnError, which completes
 * the source with false and a message. Other exceptions fault the source and are rethrown.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using System.Net.Http;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.DeleteTransaction;

public class DeleteImportTransactionEffect : IApiEffect<DeleteTransactionActionRequest>
{
    private readonly IIndividualProvider _individualProvider;
    private readonly TransactionsServiceClient _client;

    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public async Task HandleRequestAsync(DeleteTransactionActionRequest action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();
        await _client.DeleteTransactionAsync(individualId, action.TransactionId);
        // This is reached only when the delete call returns without throwing.
        action.Result.TrySetResult((true, "Your Transaction has been deleted"));
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, DeleteTransactionActionRequest action, IDispatcher dispatcher)
    {
        // The reload hint is included only when the error handler did not handle the status code.
        if (!wasErrorCodeHandled)
        {
            action.Result.TrySetResult((false, "Unable to delete transaction. Please reload the page to try again"));
        }
        else
        {
            action.Result.TrySetResult((false, "Unable to delete transaction."));
        }

        return ValueTask.CompletedTask;
    }

    public DeleteImportTransactionEffect(
        IIndividualProvider individualProvider,
        TransactionsServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    bool IEffect.ShouldReactToAction(object action)
    {
        return action is DeleteTransactionActionRequest;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((DeleteTransactionActionRequest) action, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex);
            await OnError(ex, wasErrorCodeHandled, (DeleteTransactionActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            var isTimeoutException = ex.InnerException is TimeoutException;
            // A cancellation caused by a TimeoutException maps to 408 and any other cancellation
            // to 499; both then follow the same handler path as API errors.
            var statusCode = isTimeoutException ? 408 : 499;

            var apiException = new ApiException(ex.Message, statusCode, ex);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await OnError(apiException, wasErrorCodeHandled, (DeleteTransactionActionRequest) action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // An HttpRequestException is mapped to status 500 before the handler sees it.
            var apiException = new ApiException(ex.Message, 500, ex);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await OnError(apiException, wasErrorCodeHandled, (DeleteTransactionActionRequest)action, dispatcher);
        }
        catch (Exception ex)
        {
            ((DeleteTransactionActionRequest)action).Result?.TrySetException(ex);
            // The awaiting caller sees the fault through the source, and the exception still
            // leaves the effect.
            throw;
        }
    }
}
