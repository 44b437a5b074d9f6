/*
 * Runs the delete-transactions request as a Fluxor effect. When a DeleteTransactionsRequestAction
 * is dispatched, it looks up the individual id and builds a delete command from explicit ids, or
 * from filters with optional exclusions, or for delete-all from neither. It then starts the
 * server-side delete operation and dispatches the success action with the returned operation id.
 * API, timeout, cancellation and HTTP errors are turned into an ApiException, passed to the shared
 * error handler, and followed by the failed action. Either way the action's Result is completed,
 * so the dispatching code can await the outcome.
 */
using System.Net.Http;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Core.Actions.DeleteTransactions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Transactions.Extensions;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Core.Actions.DeleteAllTransactions;

public class DeleteTransactionsEffect : IApiEffect<DeleteTransactionsRequestAction>, IEffect
{
    private readonly IIndividualProvider _individualProvider;
    private readonly TransactionsServiceClient             _client;
    private          IApiRequestErrorHandler               _apiRequestErrorHandler;


    public DeleteTransactionsEffect(IIndividualProvider individualProvider, TransactionsServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider    = individualProvider;
        _client                = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(DeleteTransactionsRequestAction action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();

        // When DeleteAll is true the command keeps whatever ids the action carries and gets no
        // filter query.
        var deleteCommand = new DeleteTransactionsCommand { IndividualId = individualId, TransactionIds = action.TransactionIds! };

        if (!action.DeleteAll)
        {
            // Explicit ids win over filters; an empty list falls through to the filter branch.
            if (action.TransactionIds is not null && action.TransactionIds.Any())
            {
                deleteCommand.TransactionIds = action.TransactionIds;
            }
            else
            {
                var operationFilter = new DeleteTransactionsFilterQuery();
                action.UpdateTransactionFiltersQuery(operationFilter);
                
                if (action.ExcludedTransactionIds is not null && action.ExcludedTransactionIds.Any())
                {
                    operationFilter.TransactionIdsToExclude = action.ExcludedTransactionIds;
                }
                 
                deleteCommand.TransactionsFilterQuery = operationFilter;
            }
        }

        var response = await _client.StartDeleteTransactionsOperationAsync(individualId, deleteCommand);

        // The action's ids travel with the operation id so the success reducer can record which
        // transactions the operation covers.
        dispatcher.Dispatch(new DeleteTransactionsRequestSuccessAction(response.OperationId, action.TransactionIds));

        // Completing only after the dispatch means an awaiting caller sees the updated state.
        action.Result.TrySetResult(true);
    }
    

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, DeleteTransactionsRequestAction action, IDispatcher dispatcher)
    {
        // No operation id exists yet, so the failed reducer only clears the in-progress flags.
        dispatcher.Dispatch(new DeleteTransactionsRequestFailedAction(null, action.DeleteAll));

        action.Result.TrySetResult(false);

        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Fluxor calls this for every dispatched action; only delete requests reach HandleAsync.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action) => action is DeleteTransactionsRequestAction;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        ApiException apiException;

        try
        {
            await HandleRequestAsync((DeleteTransactionsRequestAction)action, dispatcher);
            return;
        }
        catch (ApiException ex)
        {
            apiException = ex;
        }
        catch (TaskCanceledException ex)
        {
            // A cancellation wrapping a TimeoutException becomes 408; any other cancellation
            // becomes 499.
            var statusCode = ex.InnerException is TimeoutException ? 408 : 499;
            apiException = new ApiException(ex.Message, statusCode, ex);
        }
        catch (HttpRequestException ex)
        {
            apiException = new ApiException(ex.Message, 500, ex);
        }

        // Exception types not caught above propagate without reaching the error handler or
        // OnError.
        var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);

        await OnError(apiException, wasErrorCodeHandled, (DeleteTransactionsRequestAction)action, dispatcher);
    }
}
