/*
 * Loads the review-warnings transaction list in answer to
 * LoadReviewWarningsTransactionsRequestAction, using the virtual-scroll loading logic of its base
 * class. On a first load it can take filters and sort direction from the URL query while keeping
 * the request's own transaction-id filter. It then pushes those values into the store through
 * SetReviewWarningsQueryAction without starting a second load. Next it fetches the individual id
 * and hands the request, a live state getter, the adapter and the client to the base
 * LoadTransactions. Fluxor reaches it through the explicit IEffect members, which turn
 * cancellation and HTTP failures into ApiException with a status code before error handling.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Review.Enums;
using DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionsVirtualScroll;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Transaction = DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction;

namespace DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Actions.LoadReviewWarningsTransactions;

public class LoadReviewWarningsTransactionsEffect : LoadTransactionsVirtualScrollEffect, IApiEffect<LoadReviewWarningsTransactionsRequestAction>
{
    private readonly IState<ReviewWarningsState> _reviewWarningsState;
    private readonly IIndividualProvider _individualProvider;
    private readonly IAdapter<Transaction, TxResult> _transactionAdapter;
    private readonly TransactionsServiceClient _client;
    private readonly NavigationManager _navigationManager;

    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public LoadReviewWarningsTransactionsEffect(
        IState<ReviewWarningsState> reviewWarningsState,
        IIndividualProvider individualProvider,
        IAdapter<Transaction, TxResult> transactionAdapter,
        TransactionsServiceClient client,
        NavigationManager navigationManager,
        IApiRequestErrorHandler apiRequestErrorHandler
    ) {
        _reviewWarningsState = reviewWarningsState;
        _individualProvider = individualProvider;
        _transactionAdapter = transactionAdapter;
        _client = client;
        _navigationManager = navigationManager;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    /// <summary>
    /// Completes action.Result only after LoadTransactions returns; if anything throws, the Result
    /// line is skipped and HandleAsync deals with the exception.
    /// </summary>
    public async Task HandleRequestAsync(LoadReviewWarningsTransactionsRequestAction action, IDispatcher dispatcher)
    {
        var txFiltersQuery = _navigationManager.ExtractQueryParam("TransactionFiltersQuery");
        var currentTab = _navigationManager.ExtractQueryParam("Tab");
        // Only a request with InitialLoad set, which the dependency handler creates, takes filters
        // from the URL; later requests keep the filters they were built with.
        if (!string.IsNullOrEmpty(txFiltersQuery) && action is { InitialLoad: true }) {
            // The Tab value is compared with the enum member's name, so a filter query meant for
            // another review tab is ignored.
            if (currentTab == ReviewTab.WarningTransactions.ToString()) {
                 // If the query string cannot be parsed, ToObject returns false and the request
                 // goes ahead with its default filters.
                 if (TransactionFiltersQuery.ToObject(txFiltersQuery, out var txFiltersQueryObj)) {
                    var txFilters = TransactionFiltersQuery.ToFilter(txFiltersQueryObj);
                    // A query without a sort direction falls back to Descending, the same default
                    // as the request action.
                    var sortDir = txFiltersQueryObj.SelectedSortDirection ?? Common.Enums.SortDirection.Descending;

                    // The parsed filters replace the request's filters wholesale, except
                    // TransactionIds, which is copied back from the request so the list stays
                    // limited to the warning ids; if the request had no filters, TransactionIds
                    // becomes null.
                    action = action with {
                        TransactionFilters = txFilters with {
                            // Overide empty txids from query
                            TransactionIds = action.TransactionFilters?.TransactionIds
                        },
                        SortDirection = sortDir
                    };

                    // LoadTransactions = false lets the query effect clear selections and close
                    // open transactions without dispatching another load request; the store
                    // receives the parsed filters without the transaction-id override.
                    dispatcher.Dispatch(new SetReviewWarningsQuery.SetReviewWarningsQueryAction {
                        TransactionFilters = txFilters,
                        SortDirection = sortDir,
                        LoadTransactions = false
                    });
                }
            }
        }

        var individualId = await _individualProvider.GetIndividualId();
        // The state is passed as a lambda, so each read inside the base method sees the current
        // ReviewWarningsState rather than a copy taken here.
        await LoadTransactions<LoadReviewWarningsTransactionsAction>(
            action,
            () => _reviewWarningsState.Value,
            individualId,
            _transactionAdapter,
            dispatcher,
            _client
        );

        action.Result.SetResult();
    }

    /// <summary>
    /// Fluxor asks this before HandleAsync, so only the request action reaches the casts below.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action)
        => action is LoadReviewWarningsTransactionsRequestAction;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try {
            await HandleRequestAsync((LoadReviewWarningsTransactionsRequestAction)action, dispatcher);
        }
        catch (ApiException ex) {
            var isFaulted = await _apiRequestErrorHandler.TryHandleError(ex);
            await ((IApiEffect<LoadReviewWarningsTransactionsRequestAction>)this).OnError(ex, isFaulted, (LoadReviewWarningsTransactionsRequestAction)action, dispatcher);
        }
        catch (TaskCanceledException ex) {
            // An HttpClient timeout surfaces as TaskCanceledException wrapping TimeoutException
            // and is reported as 408; any other cancellation is reported as 499.
            var isTimeout = ex.InnerException is TimeoutException;
            var apiException = new ApiException(ex.Message, isTimeout ? 408 : 499, ex);

            var isFaulted = await _apiRequestErrorHandler.TryHandleError(apiException);
            await ((IApiEffect<LoadReviewWarningsTransactionsRequestAction>)this).OnError(apiException, isFaulted, (LoadReviewWarningsTransactionsRequestAction)action, dispatcher);
        }
        catch (HttpRequestException ex) {
            // Transport failures carry no response, so they are reported with a fixed 500.
            var apiException = new ApiException(ex.Message, 500, ex);

            var isFaulted = await _apiRequestErrorHandler.TryHandleError(apiException);
            await ((IApiEffect<LoadReviewWarningsTransactionsRequestAction>)this).OnError(apiException, isFaulted, (LoadReviewWarningsTransactionsRequestAction)action, dispatcher);
        }
        catch (Exception e) {
            ((LoadReviewWarningsTransactionsRequestAction)action).Result?.TrySetException(e);
            // Any other exception faults the caller's Result first so awaiters are released, then
            // is rethrown with its stack trace intact.
            throw;
        }
    }
}
