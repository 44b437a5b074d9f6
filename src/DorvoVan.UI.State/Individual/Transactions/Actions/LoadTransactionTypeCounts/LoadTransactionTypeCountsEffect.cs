/*
 * Loads per-type transaction counts for the current individual. HandleRequestAsync turns the
 * filters in a LoadTransactionTypeCountsActionRequest into a GetTransactionTypeCountsQuery, calls
 * the transactions service, converts the result to the local model and dispatches
 * LoadTransactionTypeCountsAction for the reducer to store. On an ApiException, OnError dispatches
 * LoadTransactionTypeCountsRequestFailed, and that action's reducer sets the loading flag that the
 * request reducer set back to Loaded.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Transactions.Extensions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionTypeCounts;

public class LoadTransactionTypeCountsEffect(
    // dependencies
    TransactionsServiceClient txClient,
    IAdapter<Models.TransactionTypeCounts, API.Clients.TransactionsService.TransactionTypeCounts>
        transactionTypeCountsAdapter,
    IIndividualProvider individualProvider,
    IApiRequestErrorHandler apiRequestErrorHandler)
    : IApiEffect<LoadTransactionTypeCountsActionRequest>
{
    private readonly TransactionsServiceClient _txClient = txClient;

    /// <summary>
    /// Maps between the local counts model and the API client's type; only ToLocal is used here.
    /// </summary>
    private readonly IAdapter<Models.TransactionTypeCounts, API.Clients.TransactionsService.TransactionTypeCounts>
        _transactionTypeCountsAdapter = transactionTypeCountsAdapter;

    private readonly IIndividualProvider _individualProvider = individualProvider;
    private IApiRequestErrorHandler _apiRequestErrorHandler = apiRequestErrorHandler;
    public IApiRequestErrorHandler ApiRequestErrorHandler => _apiRequestErrorHandler;

    public async Task HandleRequestAsync(LoadTransactionTypeCountsActionRequest action, IDispatcher dispatcher)
    {
        // The individual id is passed to the service as its account argument.
        var accountId = await _individualProvider.GetIndividualId();
        var query = new GetTransactionTypeCountsQuery();
        // The request's filters are applied to the freshly created query before the call, so the
        // counts match the request's filters.
        action.UpdateTransactionFiltersQuery(query);
        var transactionTypeCounts =
            await _txClient.GetTransactionTypeCountsAsync(accountId, query);
        dispatcher.Dispatch(new LoadTransactionTypeCountsAction
        {
            TransactionTypeCounts = _transactionTypeCountsAdapter.ToLocal(transactionTypeCounts)
        });
    }

    public ValueTask OnError(
        ApiException ex,
        bool wasErrorCodeHandled,
        LoadTransactionTypeCountsActionRequest action,
        IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new LoadTransactionTypeCountsRequestFailed());
        return ValueTask.CompletedTask;
    }
}
