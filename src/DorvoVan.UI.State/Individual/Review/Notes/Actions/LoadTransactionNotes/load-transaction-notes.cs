/*
 * Loads notes for a set of transactions through the Fluxor action, effect and reducer cycle. The
 * request reducer marks note loading as Loading. The effect fetches notes for the current
 * individual, converts them to local models and dispatches the result action. The result reducer
 * merges the notes by transaction id and marks loading Loaded. A caught API, cancellation or HTTP
 * error dispatches the failure action instead, which also sets Loaded and leaves stored notes as
 * they were.
 */
using System.Collections.Immutable;
using Fluxor;

using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using TransactionNote = DorvoVan.UI.State.Features.Individual.Review.Notes.Models.TransactionNote;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.LoadTransactionNotes;

/////////////
/// Action
/////////////

public record LoadTransactionNotesRequestAction
{
    /// <summary>
    /// Defaults to an empty set, so a request with no ids still sends a query with an empty id
    /// list.
    /// </summary>
    public IImmutableSet<long> TransactionIds { get; init; } = ImmutableHashSet<long>.Empty;
}

public record LoadTransactionNotesAction
{
    /// <summary>
    /// Keyed by transaction id; in the reducer, each value replaces the notes stored for that id.
    /// </summary>
    public IDictionary<long, IEnumerable<TransactionNote>> TransactionNotes { get; init; } = new Dictionary<long, IEnumerable<TransactionNote>>();
}

public record LoadTransactionNotesRequestFailed;

/////////////
/// Effect
/////////////

public class LoadTransactionNotesEffect(
    TransactionsServiceClient txClient,
    IIndividualProvider individualProvider,
    IAdapter<TransactionNote, API.Clients.TransactionsService.TransactionNote> adapter,
    IApiRequestErrorHandler apiRequestErrorHandler) : IApiEffect<LoadTransactionNotesRequestAction>, IEffect
{
    private TransactionsServiceClient _txClient = txClient;
    private IIndividualProvider _individualProvider = individualProvider;
    private IAdapter<TransactionNote, API.Clients.TransactionsService.TransactionNote> _adapter = adapter;

    private IApiRequestErrorHandler _apiRequestErrorHandler = apiRequestErrorHandler;

    public async Task HandleRequestAsync(LoadTransactionNotesRequestAction action, IDispatcher dispatcher)
    {
        var query = new GetTransactionNotesQuery { TransactionIds = action.TransactionIds.ToList() };
        var individualId = await _individualProvider.GetIndividualId();
        // An ApiException, TaskCanceledException or HttpRequestException thrown by either await is
        // caught in IEffect.HandleAsync.
        var notesResults = await _txClient.GetTransactionNotesAsync(individualId, query);
        var result = new LoadTransactionNotesAction
        {
            TransactionNotes = notesResults.ToDictionary(
                o => o.TransactionId, o => o.Notes.Select(n => _adapter.ToLocal(n)))
        };
        dispatcher.Dispatch(result);
    }

    /// <summary>
    /// Dispatches only the failure action and ignores both the exception and the handled flag.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadTransactionNotesRequestAction action,
        IDispatcher dispatcher)
    {
        var requestFailedAction = new LoadTransactionNotesRequestFailed();
        dispatcher.Dispatch(requestFailedAction);

        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Only the request action reaches HandleAsync, which is what makes the cast there valid.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action)
    {
        return action is LoadTransactionNotesRequestAction;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var requestAction = (LoadTransactionNotesRequestAction)action;
        try
        {
            await HandleRequestAsync(requestAction, dispatcher);
        }
        catch (ApiException apiException)
        {
            // The shared handler deals with the error first, and its result is passed on to
            // OnError.
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, wasErrorCodeHandled, requestAction, dispatcher);
        }
        catch (TaskCanceledException canceledException)
        {
            // A TimeoutException as the inner exception gives 408 and any other cancellation gives
            // 499, so cancellations reach the handler as an ApiException.
            var statusCode = canceledException.InnerException is TimeoutException ? 408 : 499;
            var apiException = new ApiException(canceledException.Message, statusCode, canceledException);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, wasErrorCodeHandled, requestAction, dispatcher);
        }
        catch (HttpRequestException httpException)
        {
            var apiException = new ApiException(httpException.Message, 500, httpException);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, wasErrorCodeHandled, requestAction, dispatcher);
        }
    }
}

/////////////
/// Reducers
/////////////

public class LoadTransactionNotesRequestReducer : Reducer<TransactionNotesState, LoadTransactionNotesRequestAction>
{
    public override TransactionNotesState Reduce(TransactionNotesState state, LoadTransactionNotesRequestAction action)
    {
        // Changes only the loading flag, so the notes already stored stay visible while the
        // request runs.
        return state with { TransactionNoteLoadingValue = LoadingValue.Loading };
    }
}

public class LoadTransactionNotesReducer : Reducer<TransactionNotesState, LoadTransactionNotesAction>
{
    public override TransactionNotesState Reduce(TransactionNotesState state, LoadTransactionNotesAction action)
    {
        // Starting from the stored map keeps the notes of transactions absent from the action:
        // stored {1:[a], 2:[b]} plus action {2:[c]} gives {1:[a], 2:[c]}.
        var notesById = state.TransactionNotesById;
        foreach (var (id, notes) in action.TransactionNotes)
        {
            // SetItem replaces an id's whole list rather than appending, so an id returned with no
            // notes ends up with an empty list.
            notesById = notesById.SetItem(id, notes.ToImmutableList());
        }

        return state with
        {
            TransactionNotesById = notesById,
            TransactionNoteLoadingValue = LoadingValue.Loaded
        };
    }
}

public class LoadTransactionNotesRequestFailedReducer : Reducer<TransactionNotesState,
    LoadTransactionNotesRequestFailed>
{
    public override TransactionNotesState Reduce(TransactionNotesState state,
        LoadTransactionNotesRequestFailed action)
    {
        // Failure also resets the flag to Loaded, so there is no separate failed state.
        return state with
        {
            TransactionNoteLoadingValue = LoadingValue.Loaded
        };
    }
}
