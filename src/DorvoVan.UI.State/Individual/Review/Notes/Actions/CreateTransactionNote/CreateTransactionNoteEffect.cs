/*
 * Makes the API call for a note-creation request and reports the outcome both through the store
 * and through the request's Result task. HandleAsync passes the request to HandleRequestAsync.
 * That method resolves the individual's id, posts the note to the transactions service, dispatches
 * CreateTransactionNoteAction with the adapted note and completes Result with true. API,
 * cancellation and HTTP failures become an ApiException, which goes to the shared error handler
 * and then to OnError. OnError dispatches CreateTransactionNoteRequestFailed and completes Result
 * with false. Any other exception faults Result and is rethrown.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using ITransactionNotesAdapter = DorvoVan.UI.State.Abstractions.IAdapter<DorvoVan.UI.State.Features.Individual.Review.Notes.Models.TransactionNote, DorvoVan.UI.API.Clients.TransactionsService.TransactionNote>;


namespace DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.CreateTransactionNote;

public class CreateTransactionNoteEffect : IApiEffect<CreateTransactionNoteRequestAction>
{
    private readonly TransactionsServiceClient _txServiceClient;
    private readonly IIndividualProvider _individualProvider;
    private readonly ITransactionNotesAdapter _adapter;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public CreateTransactionNoteEffect(
        TransactionsServiceClient txServiceClient,
        IIndividualProvider individualProvider,
        ITransactionNotesAdapter adapter,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _txServiceClient = txServiceClient;
        _individualProvider = individualProvider;
        _adapter = adapter;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    /// <summary>
    /// Fluxor asks this for every dispatched action, and only the request type passes, so the casts
    /// in HandleAsync hold.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action)
    {
        return action is CreateTransactionNoteRequestAction;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((CreateTransactionNoteRequestAction)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasErrorCodeHandled, (CreateTransactionNoteRequestAction)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A TaskCanceledException whose inner exception is a TimeoutException becomes status
            // 408, and any other cancellation becomes 499.
            var wasTaskTimeOut = ex.InnerException is TimeoutException;
            var apiEx = new ApiException(ex.Message,
                wasTaskTimeOut ? 408 : 499,
                ex);

            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiEx, false);

            await OnError(apiEx, wasErrorCodeHandled, (CreateTransactionNoteRequestAction)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // An HttpRequestException is reported as status 500 whatever its cause.
            var apiEx = new ApiException(ex.Message,
                500,
                ex);

            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiEx, false);

            await OnError(apiEx, wasErrorCodeHandled, (CreateTransactionNoteRequestAction)action, dispatcher);
        }
        catch (Exception ex)
        {
            ((CreateTransactionNoteRequestAction)action).Result?.TrySetException(ex);
            // Result is faulted before the rethrow so that a caller awaiting it is not left
            // waiting on an unexpected error.
            throw;
        }
    }

    public async Task HandleRequestAsync(CreateTransactionNoteRequestAction action, IDispatcher dispatcher)
    {
        // AuthorUserRole is sent in the command's DisplayInfo field.
        var command = new CreateTransactionNoteCommand
        {
            Body = action.Body,
            AuthorName = action.AuthorName,
            DisplayInfo = action.AuthorUserRole,
            Link = action.Link
        };
        var individualId = await _individualProvider.GetIndividualId();
        var updatedNote = await _txServiceClient.CreateTransactionNoteAsync(individualId, action.TransactionId, command);
        dispatcher.Dispatch(new CreateTransactionNoteAction { Note = _adapter.ToLocal(updatedNote), TransactionId = action.TransactionId });

        // Result is completed only after the success action has been dispatched. TrySetResult does
        // not throw if Result is already completed.
        action.Result.TrySetResult(true);
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, CreateTransactionNoteRequestAction action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new CreateTransactionNoteRequestFailed());
        action.Result.TrySetResult(false);
        return ValueTask.CompletedTask;
    }
}
