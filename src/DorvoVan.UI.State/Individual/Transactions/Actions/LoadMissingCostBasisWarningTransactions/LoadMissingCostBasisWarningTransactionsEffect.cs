/*
 * Handles the missing cost basis warnings request: on an initial load it takes filters and sort
 * from a base64 query parameter in the URL, may start a type counts load for page one, then hands
 * the fetch to the inherited LoadTransactions, which reads TransactionWarningsState. Fluxor calls
 * HandleAsync, which runs HandleRequestAsync and turns API, cancellation and HTTP failures into
 * one ApiException for the error handler and then OnError. Success completes the request's Result;
 * any other exception faults it and is rethrown.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionsVirtualScroll;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.SetMissingCostBasisWarningsQuery;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Action = System.Action;

using static DorvoVan.UI.API.Clients.TransactionsService.TransactionsServiceClient;
using Transaction = DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingCostBasisWarningTransactions;

public class LoadMissingCostBasisWarningTransactionsEffect : LoadTransactionsVirtualScrollEffect, IApiEffect<LoadMissingCostBasisWarningTransactionsActionRequest>, IEffect
{
    private readonly IState<TransactionWarningsState> _transactionWarningsState;
    private readonly IIndividualProvider _individualProvider;
    private readonly IAdapter<Transaction, TxResult> _transactionAdapter;
    private readonly TransactionsServiceClient _client;
    private readonly NavigationManager _navigationManager;
    private IApiRequestErrorHandler _apiRequestErrorHandler;
    
    public async Task HandleRequestAsync(LoadMissingCostBasisWarningTransactionsActionRequest action, IDispatcher dispatcher)
    {
        // A missing or empty parameter skips the URL branch below and keeps the filters the action
        // already carries.
        var transactionFiltersQueryBase64 = _navigationManager.ExtractQueryParam(nameof(TransactionFiltersQuery));
        
        // All three must hold: a non-empty parameter, an initial load, and a query that decodes;
        // if decoding fails, the action's own filters are used unchanged.
        if (!string.IsNullOrEmpty(transactionFiltersQueryBase64)
            && action.InitialLoad
            && TransactionFiltersQuery.ToObject(transactionFiltersQueryBase64, out var transactionFiltersQuery))
        {
            var transactionFilters = TransactionFiltersQuery.ToFilter(transactionFiltersQuery);
            // A query without a sort direction falls back to descending.
            var orderBy = transactionFiltersQuery.SelectedSortDirection ?? SortDirection.Descending;
            
            // Only this local copy gets the URL filters; the action already dispatched, and seen
            // by the request reducer, keeps its original values.
            action = action with { TransactionFilters = transactionFilters, SortDirection = orderBy };
            
            // Syncs the warnings query with the decoded filters and sort, with LoadTransactions
            // false; the load itself still happens further down in this method.
            dispatcher.Dispatch(new SetMissingCostBasisWarningsQueryAction
            {
                TransactionFilters = transactionFilters,
                SortDirection = orderBy,
                LoadTransactions = false
            });
        }
        
        // The list pattern [1] matches only when PageNumbers has exactly one entry equal to 1: [1]
        // passes, while [1, 2] or [2] do not.
        if (action is { LoadTransactionTypeCounts: true, ClientPaginationDetails: { PageNumbers: [1] } })
        {
            dispatcher.Dispatch(new LoadTransactionTypeCounts.LoadTransactionTypeCountsActionRequest
            {
                TransactionFilters = action.TransactionFilters!,
            });
        }
        
        var individualId = await _individualProvider.GetIndividualId();
        
        // The state is passed as a lambda, so the base method reads TransactionWarningsState when
        // it needs it rather than a snapshot taken here.
        await LoadTransactions<LoadMissingCostBasisWarningTransactionsAction>(action, () => _transactionWarningsState.Value,
            individualId, _transactionAdapter, dispatcher, _client);
        
        // Reached only when loading did not throw; marks the request's Result complete for any
        // caller awaiting it.
        action.Result.SetResult();
    }

    public LoadMissingCostBasisWarningTransactionsEffect(IState<TransactionWarningsState> transactionWarningsState,
        IIndividualProvider individualProvider, IAdapter<Transaction, TxResult> transactionAdapter,
        TransactionsServiceClient client, NavigationManager navigationManager,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _transactionWarningsState = transactionWarningsState;
        _individualProvider = individualProvider;
        _transactionAdapter = transactionAdapter;
        _client = client;
        _navigationManager = navigationManager;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    /// <summary>
    /// Fluxor routes only this request type to the effect.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action) => action is LoadMissingCostBasisWarningTransactionsActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        ApiException apiException;
        
        try
        {
            await HandleRequestAsync((LoadMissingCostBasisWarningTransactionsActionRequest)action, dispatcher);
            
            return;
        }
        catch (ApiException e)
        {
            apiException = e;
        }
        catch (TaskCanceledException e)
        {
            // Cancellation caused by a timeout becomes 408; any other cancellation becomes 499.
            apiException = new ApiException(e.Message, e.InnerException is TimeoutException ? 408 : 499, e);
        }
        catch (HttpRequestException e)
        {
            // HTTP transport failures are reported as 500.
            apiException = new ApiException(e.Message, 500, e);
        }
        catch (Exception e)
        {
            ((LoadMissingCostBasisWarningTransactionsActionRequest)action).Result?.TrySetException(e);
            
            // Any other exception faults the request's Result, if present, and is rethrown without
            // going through OnError.
            throw;
        }
        
        // The boolean result is forwarded to OnError as wasErrorCodeHandled.
        var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
        
        // OnError is invoked through the IApiEffect interface, as this class declares none itself.
        await ((IApiEffect<LoadMissingCostBasisWarningTransactionsActionRequest>)this).OnError(apiException,
            wasErrorCodeHandled, (LoadMissingCostBasisWarningTransactionsActionRequest)action, dispatcher);
    }
}
