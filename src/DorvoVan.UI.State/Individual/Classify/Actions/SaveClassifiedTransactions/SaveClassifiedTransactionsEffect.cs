/*
 * Sends one transaction's classification to the transactions service and reports the outcome both
 * as Fluxor actions and through the action's optional Result completion source. Fluxor checks
 * ShouldReactToAction and then calls HandleAsync, which runs HandleRequestAsync. HandleAsync turns
 * API errors, cancellations and HTTP failures into ApiException values, passes each one to the
 * shared error handler and then to OnError. On success it dispatches
 * SaveClassifiedTransactionsSucceeded and sets Result to true. For those three failure kinds it
 * dispatches SaveClassifiedTransactionsFailed and sets Result to false. Any other exception faults
 * Result and is rethrown.
 */
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Classify.Actions.SaveClassifiedTransactions;

public class SaveClassifiedTransactionsEffect : IApiEffect<SaveClassifiedTransactionsAction>, IEffect
{
    private readonly IIndividualProvider _individualProvider;
    private readonly TransactionsServiceClient _client;
    private API.Clients.Abstractions.IApiRequestErrorHandler _apiRequestErrorHandler;

    public async Task HandleRequestAsync(SaveClassifiedTransactionsAction action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();

        // The single classification is wrapped in a one-item list, and Classification.Value is
        // sent as its identifier.
        var command = new ClassifyTransactionsCommand
        {
            Classifications = new List<ClassifyTransactionModel>()
            {
                new ClassifyTransactionModel
                {
                    Classification = new ClassificationReference()
                    {
                        Identifier = action.Classification.Value
                    },
                    TransactionId = action.TransactionId
                }
            }
        };

        await _client.ClassifyTransactionAsync(individualId, command);

        dispatcher.Dispatch(new SaveClassifiedTransactionsSucceeded());
        // Result is set only after the success dispatch, so awaiting callers resume after it.
        action.Result?.TrySetResult(true);
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, SaveClassifiedTransactionsAction action,
        IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new SaveClassifiedTransactionsFailed());
        action.Result?.TrySetResult(false);
        return ValueTask.CompletedTask;
    }

    public SaveClassifiedTransactionsEffect(IIndividualProvider individualProvider, TransactionsServiceClient client, API.Clients.Abstractions.IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    bool IEffect.ShouldReactToAction(object action)
    {
        return action is SaveClassifiedTransactionsAction;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((SaveClassifiedTransactionsAction)action, dispatcher);
        }
        catch (ApiException ex)
        {
            // OnError dispatches the failure the same way whether or not the handler reports the
            // code as handled.
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex);
            await OnError(ex, wasErrorCodeHandled, (SaveClassifiedTransactionsAction)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A cancellation caused by a timeout maps to 408 and any other cancellation to 499.
            // For example, an HttpClient timeout that carries an inner TimeoutException becomes
            // 408.
            var timeoutException = ex.InnerException is TimeoutException;
            var equivalentApiException = new ApiException(ex.Message, timeoutException ? 408 : 499, ex);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(equivalentApiException);
            await OnError(equivalentApiException, wasErrorCodeHandled, (SaveClassifiedTransactionsAction)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // Transport failures have no HTTP status, so they are treated as 500.
            var equivalentApiException = new ApiException(ex.Message, 500, ex);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(equivalentApiException);
            await OnError(equivalentApiException, wasErrorCodeHandled, (SaveClassifiedTransactionsAction)action, dispatcher);
        }
        catch (Exception e)
        {
            ((SaveClassifiedTransactionsAction)action).Result?.TrySetException(e);
            // A bare rethrow keeps the original stack trace.
            throw;
        }
    }
}
