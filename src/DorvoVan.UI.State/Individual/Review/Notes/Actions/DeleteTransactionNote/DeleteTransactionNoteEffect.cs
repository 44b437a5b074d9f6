/*
 * Makes the API call for a note-deletion request. HandleAsync passes the request to
 * HandleRequestAsync, which resolves the individual's id and deletes the note through the
 * transactions service. Only once that call returns does it dispatch DeleteTransactionNoteAction.
 * API, cancellation and HTTP failures become an ApiException, which goes through the shared error
 * handler and then to OnError, and OnError dispatches DeleteTransactionNoteRequestFailed for that
 * note. Unlike creation, there is no Result task to complete.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.DeleteTransactionNote;

public class DeleteTransactionNoteEffect : IApiEffect<DeleteTransactionNoteRequest>
{
    private readonly TransactionsServiceClient _txClient;
    private readonly IIndividualProvider _individualProvider;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public DeleteTransactionNoteEffect(
        TransactionsServiceClient txClient,
        IIndividualProvider individualProvider,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _txClient = txClient;
        _individualProvider = individualProvider;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    bool IEffect.ShouldReactToAction(object action)
    {
        return action is DeleteTransactionNoteRequest;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        // Only ApiException, TaskCanceledException and HttpRequestException are caught. Any other
        // exception leaves HandleAsync with no failure action dispatched, so the note's deletion
        // value stays Loading.
        try
        {
            await HandleRequestAsync((DeleteTransactionNoteRequest) action, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasErrorCodeHandled, (DeleteTransactionNoteRequest)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A cancellation caused by a timeout maps to 408 and any other cancellation to 499,
            // and HttpRequestException below maps to 500, the same as in the creation effect.
            var wasTaskTimeOut = ex.InnerException is TimeoutException;
            var apiEx = new ApiException(ex.Message,
                wasTaskTimeOut ? 408 : 499,
                ex);

            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiEx, false);

            await OnError(apiEx, wasErrorCodeHandled, (DeleteTransactionNoteRequest)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            var apiEx = new ApiException(ex.Message,
                500,
                ex);

            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiEx, false);

            await OnError(apiEx, wasErrorCodeHandled, (DeleteTransactionNoteRequest)action, dispatcher);
        }
    }

    public async Task HandleRequestAsync(DeleteTransactionNoteRequest action, IDispatcher dispatcher)
    {
        var transactionId = action.TransactionId;
        var noteId = action.TransactionNoteId;
        var individualId = await _individualProvider.GetIndividualId();
        await _txClient.DeleteTransactionNoteAsync(individualId, transactionId, noteId);
        // The removal is dispatched only after the delete call returns, so the note stays in state
        // until the service has accepted the deletion.
        dispatcher.Dispatch(new DeleteTransactionNoteAction { TransactionId = transactionId, TransactionNoteId = noteId });
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, DeleteTransactionNoteRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new DeleteTransactionNoteRequestFailed { TransactionNoteId = action.TransactionNoteId });
        return ValueTask.CompletedTask;
    }
}
