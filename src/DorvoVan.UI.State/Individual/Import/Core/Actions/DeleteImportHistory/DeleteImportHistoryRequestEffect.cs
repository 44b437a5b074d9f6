/*
 * Handles a delete request in three steps: it resolves the current individual, asks the
 * transactions service to start a delete operation, and then dispatches DeleteImportHistoryAction
 * with the returned operation id so the reducer can track it. API errors, cancellations and HTTP
 * transport failures are each turned into an ApiException. That exception goes to the shared error
 * handler and is then reported through OnError as DeleteImportHistoryRequestFailedAction.
 * Exceptions of any other type are not caught here.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.DeleteImportHistory;

public class DeleteImportHistoryRequestEffect
    : IApiEffect<DeleteImportHistoryRequestAction>, IEffect
{
    private readonly IIndividualProvider _individualProvider;
    private readonly TransactionsServiceClient _client;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public DeleteImportHistoryRequestEffect(
        IIndividualProvider individualProvider,
        TransactionsServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(
        DeleteImportHistoryRequestAction action,
        IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();

        // This call only starts the delete, and the entry stays in ImportHistory. The returned
        // OperationId becomes the key for the operation in the store's Operations map.
        var deleteOperation = await _client.StartDeleteImportDetailOperationAsync(individualId, action.Id);
        var operationId = deleteOperation.OperationId;
        // The dispatch runs only after the service call returns. If the call throws, this is
        // skipped and one of the catch blocks below runs instead.
        dispatcher.Dispatch(new DeleteImportHistoryAction
        {
            Id = action.Id,
            AccountId = action.AccountId,
            OperationId = operationId
        });
    }

    public ValueTask OnError(
        ApiException ex,
        bool wasErrorCodeHandled,
        DeleteImportHistoryRequestAction action,
        IDispatcher dispatcher)
    {
        // The failure action carries the same account and entry ids, so its reducer can find the
        // entry marked Loading and set it back to Loaded. This runs whether or not the error
        // handler reported the error as handled.
        dispatcher.Dispatch(new DeleteImportHistoryRequestFailedAction
        {
            AccountId = action.AccountId,
            Id = action.Id
        });

        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Fluxor checks this before calling HandleAsync, so the cast below only receives
    /// DeleteImportHistoryRequestAction instances.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action)
        => action is DeleteImportHistoryRequestAction;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var requestAction = (DeleteImportHistoryRequestAction)action;
        try
        {
            await HandleRequestAsync(requestAction, dispatcher);
        }
        catch (ApiException apiException)
        {
            var handled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, handled, requestAction, dispatcher);
        }
        catch (TaskCanceledException canceledException)
        {
            // A cancellation whose inner exception is a TimeoutException maps to 408. Any other
            // cancellation maps to 499.
            var statusCode = canceledException.InnerException is TimeoutException ? 408 : 499;
            var apiException = new ApiException(canceledException.Message, statusCode, canceledException);
            var handled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, handled, requestAction, dispatcher);
        }
        catch (HttpRequestException httpException)
        {
            // A transport failure has no HTTP response, so it is reported as status 500 and the
            // error handler still receives an ApiException.
            var apiException = new ApiException(httpException.Message, 500, httpException);
            var handled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, handled, requestAction, dispatcher);
        }
    }
}
