/*
 * Handles LoadReviewTransactionsActionRequest by choosing the query, loading a page of
 * transactions through the inherited virtual-scroll loader, and completing the request's Result.
 * The query starts from the request's defaults. On the initial load it may be replaced by a
 * filters query from the page address, and any cached filters or sort in ReviewState then override
 * it and are cleared once used. Each replacement is written into state with SetReviewQueryAction
 * before the load. API, cancellation and HTTP failures become ApiException and go to the error
 * handler and OnError; any other exception faults Result and is rethrown.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Review.Core.Actions.ResetCachedTransactionFilters;
using DorvoVan.UI.State.Features.Individual.Review.Core.Actions.SetReviewQuery;
using DorvoVan.UI.State.Features.Individual.Review.Core.Store;
using DorvoVan.UI.State.Features.Individual.Review.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.Base;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionsVirtualScroll;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Transaction = DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction;

namespace DorvoVan.UI.State.Features.Individual.Review.Core.Actions.LoadReviewTransactions;

public class LoadReviewTransactionsEffect : LoadTransactionsVirtualScrollEffect, IApiEffect<LoadReviewTransactionsActionRequest>
{
    
    private readonly IState<ReviewState> _reviewState;

    private readonly IIndividualProvider _individualProvider;
    
    private readonly IAdapter<Transaction, TxResult> _transactionAdapter;
    
    private readonly TransactionsServiceClient _client;
    
    private readonly NavigationManager _navigationManager;
    
    private IApiRequestErrorHandler _apiRequestErrorHandler;
    
    public async Task HandleRequestAsync(LoadReviewTransactionsActionRequest action, IDispatcher dispatcher)
    {
        // On the initial load a filters query from the navigation takes effect.
        string? dataFromNavigation = _navigationManager.ExtractQueryParam(nameof(TransactionFiltersQuery));
        string? viewToNavigate = _navigationManager.ExtractQueryParam("Tab");
        // Example: with InitialLoad true, Tab=AllTransactions and a parsable
        // TransactionFiltersQuery, the filters and sort come from the query, and the sort falls
        // back to Descending when the query has none. A failed parse, another tab or a later load
        // keeps the request's own values.
        if (!string.IsNullOrEmpty(dataFromNavigation) && action.InitialLoad)
        {
            // Only match the All Transactions tab view.
            if (viewToNavigate == ReviewTab.AllTransactions.ToString() &&
                TransactionFiltersQuery.ToObject(dataFromNavigation, out TransactionFiltersQuery query))
            {
                action = action with
                {
                    TransactionFilters = TransactionFiltersQuery.ToFilter(query),
                    SortDirection = query.SelectedSortDirection ?? Common.Enums.SortDirection.Descending
                };

                // Records the chosen query in state with LoadTransactions set to false, since the
                // load happens further down in this method.
                dispatcher.Dispatch(new SetReviewQueryAction
                {
                    TransactionFilters = action.TransactionFilters,
                    SortDirection = action.SortDirection,
                    LoadTransactions = false                });
            }
        }
        
        // Restoring data from cache.
        if (_reviewState.Value.CachedTransactionFilters is not null ||
            _reviewState.Value.CachedSortDirection is not null)
        {
            // This runs after the navigation step, so cached values win. Each member falls back on
            // its own: cached filters with a null cached sort keep the sort already chosen.
            action = action with
            {
                TransactionFilters = _reviewState.Value.CachedTransactionFilters ?? action.TransactionFilters,
                SortDirection = _reviewState.Value.CachedSortDirection ?? action.SortDirection,
            };
            
            // Clearing the cache makes it apply only once, so a later request keeps its own query.
            dispatcher.Dispatch(new ResetCachedTransactionFiltersAction());

            dispatcher.Dispatch(new SetReviewQueryAction
            {
                TransactionFilters = action.TransactionFilters,
                SortDirection = action.SortDirection,
                LoadTransactions = false
            });
        }
        
        Guid individualId = await _individualProvider.GetIndividualId();
        
        // The type argument is the result action that LoadReviewTransactionsReducer handles. The
        // lambda lets the base loader read ReviewState when it needs it, rather than a snapshot
        // taken here.
        await LoadTransactions<LoadReviewTransactionsAction>(
            action,
            () => _reviewState.Value,
            individualId,
            _transactionAdapter,
            dispatcher,
            _client);

        // Result is completed only after LoadTransactions returns. An exception before this point
        // is left to the catch blocks in HandleAsync.
        action.Result.SetResult();
    }

    public LoadReviewTransactionsEffect(
        IState<ReviewState> reviewState,
        IIndividualProvider individualProvider,
        IAdapter<Transaction, TxResult> transactionAdapter,
        TransactionsServiceClient client,
        NavigationManager navigationManager,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _reviewState = reviewState;
        _individualProvider = individualProvider;
        _transactionAdapter = transactionAdapter;
        _client = client;
        _navigationManager = navigationManager;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    /// <summary>
    /// Fluxor asks this for every dispatched action, and only the request type is handled.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action)
    {
        return action is LoadReviewTransactionsActionRequest;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((LoadReviewTransactionsActionRequest)action, dispatcher);
        }
        catch (ApiException ex)
        {
            bool handled = await _apiRequestErrorHandler.TryHandleError(ex);
            // OnError is called through the interface because this class declares no OnError of
            // its own.
            await ((IApiEffect<LoadReviewTransactionsActionRequest>)this).OnError(ex, handled, (LoadReviewTransactionsActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A cancellation caused by a timeout maps to status 408, and any other cancellation
            // maps to 499.
            bool isTimeout = ex.InnerException is TimeoutException;
            var apiException = new ApiException(ex.Message, isTimeout ? 408 : 499, ex);
            bool handled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await ((IApiEffect<LoadReviewTransactionsActionRequest>)this).OnError(apiException, handled, (LoadReviewTransactionsActionRequest)action, dispatcher);
        }
        catch (HttpRequestException ex) // Fallback for potential cases where HttpClientFactory is not used.
        {
            // Any HttpRequestException becomes status 500, whatever its cause.
            var apiException = new ApiException(ex.Message, 500, ex);
            bool handled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await ((IApiEffect<LoadReviewTransactionsActionRequest>)this).OnError(apiException, handled, (LoadReviewTransactionsActionRequest)action, dispatcher);
        }

        catch (Exception ex) // Ensures that the promise is not waiting for ever on a result that will never come.
        {
            ((LoadReviewTransactionsActionRequest)action).Result?.TrySetException(ex);
            // Rethrows so the failure still propagates after Result has been faulted.
            throw;
        }
    }
}
