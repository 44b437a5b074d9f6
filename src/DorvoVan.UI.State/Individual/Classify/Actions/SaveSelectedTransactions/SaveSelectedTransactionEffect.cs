/*
 * Bulk-classifies the transactions selected in ClassifyState through the transactions service,
 * then reports the outcome to the store and to the caller. HandleRequestAsync resolves the
 * individual id, wraps the action's classification in a reference, builds a command from the
 * current selection, sends it, and dispatches SaveSelectedTransactionsAction. OnError handles
 * ApiException by dispatching SaveSelectedTransactionRequestFailed. Both paths complete the
 * request's Result, with true for success and false for failure. Selection state is read when the
 * handler runs, not when the request was dispatched.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Classify.Store;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Transactions.Extensions;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Classify.Actions.SaveSelectedTransactions;

public class SaveSelectedTransactionEffect : IApiEffect<SaveSelectedTransactionActionRequest>
{
    private IApiRequestErrorHandler _apiRequestErrorHandler = null!;
    public IApiRequestErrorHandler ApiRequestErrorHandler => _apiRequestErrorHandler;
    private readonly IIndividualProvider _individualProvider;
    private readonly IState<ClassifyState> _classifyState;
    private readonly TransactionsServiceClient _transactionsServiceClient;

    public SaveSelectedTransactionEffect(IIndividualProvider individualProvider, IState<ClassifyState> classifyState, TransactionsServiceClient transactionsServiceClient, IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _classifyState = classifyState;
        _transactionsServiceClient = transactionsServiceClient;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(SaveSelectedTransactionActionRequest action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();
        var classificationReference = new ClassificationReference
        {
            Identifier = action.Classification.Value
        };

        // This query is built on every call but is sent only when select-all is on.
        var bulkClassifyTransactionsFilterQuery = new BulkClassifyTransactionsFilterQuery()
        {
            TransactionIdsToExclude = _classifyState.Value.ExcludedTransactionIds.ToImmutableList(),
        };
        action.UpdateTransactionFiltersQuery(bulkClassifyTransactionsFilterQuery);

        // Without select-all, only the explicit ids are sent, for example selected {3, 7}
        // classifies exactly those two. With select-all, the filter query is sent instead, for
        // example excluded {5} classifies every transaction matching the filters except 5.
        var command = !_classifyState.Value.SelectAllToggled
            ? new BulkClassifyTransactionsCommand { Classification = classificationReference, TransactionIds = _classifyState.Value.SelectedTransactionIds.ToImmutableHashSet() }
            : new BulkClassifyTransactionsCommand { Classification = classificationReference, TransactionsFilterQuery = bulkClassifyTransactionsFilterQuery };
        
        await _transactionsServiceClient.BulkClassifyTransactionsAsync(individualId, command);

        // This success action makes SaveSelectedTransactionsReducer clear the selection and end
        // the loading state.
        dispatcher.Dispatch(new SaveSelectedTransactionsAction());
        // TrySetResult does not throw if Result has already been completed.
        action.Result.TrySetResult(true);
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled,
        SaveSelectedTransactionActionRequest action, IDispatcher dispatcher)
    {
        // The exception and wasErrorCodeHandled are not used; every API error takes this same
        // failure path.
        dispatcher.Dispatch(new SaveSelectedTransactionRequestFailed());
        action.Result.TrySetResult(false);

        return ValueTask.CompletedTask;
    }
}
