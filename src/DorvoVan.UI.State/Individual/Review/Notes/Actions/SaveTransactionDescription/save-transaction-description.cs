/*
 * Saves an edited transaction by sending the whole converted transaction to the transactions
 * service for the current individual. The request reducer marks description saving as Loading. On
 * success the effect dispatches the success action and completes the action's Result with true. On
 * a caught API, cancellation or HTTP error it dispatches the failure action and completes Result
 * with false. Both outcomes set the flag back to Loaded, and a caller can await Result to learn
 * which one happened.
 */
using Fluxor;

using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Transaction = DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction;

namespace DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.SaveTransactionDescription;

using TransactionModel = DorvoVan.UI.API.Clients.TransactionsService.TransactionModel;

/////////////
/// Effect
/////////////

public class SaveTransactionDescriptionEffect(
    IIndividualProvider individualProvider,
    TransactionsServiceClient client,
    IAdapter<Transaction, TransactionModel> transactionAdapter,
    IApiRequestErrorHandler apiRequestErrorHandler) : IApiEffect<SaveTransactionDescriptionRequestAction>, IEffect
{
    private IIndividualProvider _individualProvider = individualProvider;
    private TransactionsServiceClient _client = client;
    private IAdapter<Transaction, TransactionModel> _transactionAdapter = transactionAdapter;

    private IApiRequestErrorHandler _apiRequestErrorHandler = apiRequestErrorHandler;

    /// <summary>
    /// The success action and the true result come only after EditTransactionAsync returns without
    /// throwing.
    /// </summary>
    public async Task HandleRequestAsync(SaveTransactionDescriptionRequestAction action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();

        var editTransactionCommand = new EditTransactionCommand
        {
            Transaction = _transactionAdapter.ToRemote(action.Transaction)
        };
        // The transaction id is passed both as its own argument and inside the command.
        await _client.EditTransactionAsync(individualId, action.Transaction.Id, editTransactionCommand);

        var saveTransactionDescriptionAction = new SaveTransactionDescriptionAction();
        dispatcher.Dispatch(saveTransactionDescriptionAction);

        // TrySetResult does nothing if Result is already completed, so completing it twice cannot
        // throw.
        action.Result.TrySetResult(true);
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, SaveTransactionDescriptionRequestAction action,
        IDispatcher dispatcher)
    {
        var requestFailedAction = new SaveTransactionDescriptionRequestFailed();
        dispatcher.Dispatch(requestFailedAction);

        // Completes the awaiting caller with false rather than faulting it, so a handled error
        // reads as an unsuccessful save.
        action.Result.TrySetResult(false);

        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action)
    {
        return action is SaveTransactionDescriptionRequestAction;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var requestAction = (SaveTransactionDescriptionRequestAction)action;
        try
        {
            await HandleRequestAsync(requestAction, dispatcher);
        }
        catch (ApiException apiException)
        {
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, wasErrorCodeHandled, requestAction, dispatcher);
        }
        catch (TaskCanceledException canceledException)
        {
            // Cancellation caused by a timeout becomes 408 and any other cancellation becomes 499.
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
        catch (Exception exception)
        {
            // Any other exception faults Result so the awaiting caller sees it, then is rethrown.
            // No failure action is dispatched, so the description flag stays Loading.
            requestAction.Result?.TrySetException(exception);
            throw;
        }
    }
}

/////////////
/// Reducers
/////////////

public class SaveTransactionDescriptionRequestReducer : Reducer<TransactionNotesState,
    SaveTransactionDescriptionRequestAction>
{
    public override TransactionNotesState Reduce(TransactionNotesState state,
        SaveTransactionDescriptionRequestAction action)
    {
        // Only the description flag changes; the notes loading flag is a separate field.
        return state with { TransactionDescriptionLoadingValue = LoadingValue.Loading };
    }
}

public class SaveTransactionDescriptionReducer : Reducer<TransactionNotesState, SaveTransactionDescriptionAction>
{
    public override TransactionNotesState Reduce(TransactionNotesState state, SaveTransactionDescriptionAction action)
    {
        return state with
        {
            TransactionDescriptionLoadingValue = LoadingValue.Loaded
        };
    }
}

public class SaveTransactionDescriptionRequestFailedReducer : Reducer<TransactionNotesState,
    SaveTransactionDescriptionRequestFailed>
{
    public override TransactionNotesState Reduce(TransactionNotesState state,
        SaveTransactionDescriptionRequestFailed action)
    {
        // Failure also ends in Loaded, so the flag shows only whether a save is in flight, not
        // whether it succeeded.
        return state with
        {
            TransactionDescriptionLoadingValue = LoadingValue.Loaded
        };
    }
}
