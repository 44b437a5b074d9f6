/*
 * Handles a transaction load request by getting the current individual's id and building one
 * search query from the request's filters, pagination and metadata options. It sends the query to
 * the transactions service and converts each returned result to the local Transaction model. The
 * list completes the request's Result. The effect then dispatches a request for the assets that
 * the transactions' records reference.
 */
using System.Collections.Immutable;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Assets.Actions.LoadAssets;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionsVirtualScroll;
using DorvoVan.UI.State.Features.Individual.Transactions.Extensions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using Transaction = DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactions;

public class LoadTransactionsEffect(
    IState<TransactionWarningsState> transactionWarningsState,
    IIndividualProvider individualProvider,
    IAdapter<Transaction, TxResult> transactionAdapter,
    TransactionsServiceClient client,
    IApiRequestErrorHandler apiRequestErrorHandler) : LoadTransactionsVirtualScrollEffect, IApiEffect<LoadTransactionsActionRequest>
{
    public IApiRequestErrorHandler ApiRequestErrorHandler => apiRequestErrorHandler;

    /// <summary>
    /// Load transactions effect resolves paginated transactions and resolves the TaskCompletionSource.
    /// </summary>
    public async Task HandleRequestAsync(LoadTransactionsActionRequest action, IDispatcher dispatcher)
    {
        var individualId = await individualProvider.GetIndividualId();

        var query = new SearchTransactionsQuery();
        action.UpdateTransactionFiltersQuery(query);
        // Pagination also reads the current transaction warnings state, so the query depends on
        // that store's value at the moment of the call.
        action.UpdateTransactionPaginationQuery(query, transactionWarningsState.Value);
        action.UpdateTransactionMetadataOptionsQuery(query);

        var transactions = (await client
            .SearchTransactionsAsync(individualId, query))
            .TransactionsList
            .Select(transactionAdapter.ToLocal)
            .ToList();

        // The caller's awaited task completes here, before the asset request is dispatched, so
        // callers do not wait on assets; if the search call throws, Result is never set by this
        // method. The hash set below keeps each asset id once, e.g. three records of the same
        // asset yield one id.
        action.Result.SetResult(transactions);

        // assets from transactions exists in the standard dictionary
        // we need standard version of those assets for UI
        dispatcher.Dispatch(new LoadAssetsActionRequest()
        {
            AssetIds = transactions
                .SelectMany(o => o.Records)
                .Select(o => o.Asset)
                .ToImmutableHashSet()
        });
    }
}
