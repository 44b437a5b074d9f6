/*
 * Runs one transaction search for a list that loads page by page, and turns the response into
 * store actions. The query is built from the request action and current state, and transactions
 * and optional day headers are fetched in parallel. A response is used only if its request id
 * still matches the state. It is then stored, asset and optional portfolio-data requests are
 * dispatched, and a result action of type T follows. The two fields hold the accepted page and are
 * read by the helper methods, so the helpers run only after both fields are set.
 */
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Assets.Actions.LoadAssets;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionsPortfolioData;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.StoreTransactions;
using DorvoVan.UI.State.Features.Individual.Transactions.Extensions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using Fluxor;
using System.Collections.Immutable;
using Transaction = DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionsVirtualScroll;

public class LoadTransactionsVirtualScrollEffect
{
    /// <summary>
    /// Last accepted page, in server order; empty until a current response arrives.
    /// </summary>
    private IImmutableList<Transaction> _transactions = ImmutableList<Transaction>.Empty;
    /// <summary>
    /// Ids of _transactions in the same order, reused for the result action and the portfolio
    /// request.
    /// </summary>
    private IImmutableList<long> _transactionIds = ImmutableList<long>.Empty;

    /// <summary>
    /// Returns nothing; results leave only through the dispatcher, and nothing is dispatched for a
    /// stale request.
    /// </summary>
    protected async Task LoadTransactions<T>(ILoadTransactionsActionRequest action,
        Func<ITransactionState> state,
        Guid individualId,
        IAdapter<Transaction, TxResult> adapter,
        IDispatcher dispatcher,
        TransactionsServiceClient client)
        where T : ILoadTransactionsAction, new()
    {
        var query = new SearchTransactionsQuery();
        action.UpdateTransactionFiltersQuery(query);
        // Pagination reads a state snapshot taken while the query is built; the request id is
        // checked against a fresh snapshot later.
        action.UpdateTransactionPaginationQuery(query, state());
        action.UpdateTransactionMetadataOptionsQuery(query);

        // Both calls start before either is awaited. When headers are not wanted, a completed task
        // with an empty list lets WhenAll treat both cases alike.
        var getTransactionsTask = client.SearchTransactionsAsync(individualId, query);
        var getDayHeadersTask = action.LoadGroupHeaders
            ? client.SearchDayHeadersAsync(individualId, query.GetSearchDayHeadersQuery())
            : Task.FromResult<ICollection<SearchDayHeader>>(new List<SearchDayHeader>());

        // If either call throws, WhenAll rethrows here and no action is dispatched.
        await Task.WhenAll(getTransactionsTask, getDayHeadersTask);

        // Responses from a request that is no longer current are dropped, so a slow earlier page
        // cannot overwrite a newer one. The state is read again here, after the responses came in.
        if (action.RequestId.Equals(state().CurrentRequestId))
        {
            // Empty or missing page numbers fall back to page 1, so null or [] becomes [1] while
            // [3, 4] is kept. If headers were not loaded, those already in state are kept, so
            // fetching another page does not drop the day headers.
            var requestDetails = action.ClientPaginationDetails;
            var details = new ServerPaginationDetails
            {
                PageNumbers = requestDetails?.PageNumbers is not null && requestDetails.PageNumbers.Any() ? requestDetails.PageNumbers! : new[] { 1 },
                TotalItemCount = getTransactionsTask.Result.TotalCount!.Value,
                LedgerVersion = getTransactionsTask.Result.LedgerVersion,
                GroupHeaders = action.LoadGroupHeaders
                    ? getDayHeadersTask.Result.Select(h => new Common.Models.ListGroupHeader { AppearsBeforeRowIndex = h.BeforeIndex, Title = h.Day.ToString("D") }).ToImmutableHashSet()
                    : state().ServerPaginationDetails?.GroupHeaders ?? ImmutableHashSet<Common.Models.ListGroupHeader>.Empty
            };

            // Each server result is mapped through the adapter before being stored and before the
            // ids are taken from it.
            _transactions = getTransactionsTask.Result.TransactionsList.Select(adapter.ToLocal).ToImmutableList();
            _transactionIds = _transactions.Select(t => t.Id).ToImmutableList();
            // Storage, assets and portfolio data are dispatched before the T action that lists the
            // ids.
            dispatcher.Dispatch(new StoreTransactionsAction { Transactions = _transactions });
            LoadAssets(dispatcher);
            LoadPortfolioData(dispatcher, action);

            // A zero total sends an empty id list and default pagination, discarding the page
            // numbers and headers computed above.
            if (details.TotalItemCount > 0)
            {
                // Filters and the balance-report flag pass through unchanged from the request.
                dispatcher.Dispatch(new T
                {
                    TransactionIds = _transactionIds,
                    ServerPaginationDetails = details,
                    TransactionFilters = action.TransactionFilters,
                    LoadBalanceReportEntries = action.LoadBalanceReportEntries
                });
            }
            else
            {
                dispatcher.Dispatch(new T
                {
                    TransactionIds = ImmutableList<long>.Empty,
                    ServerPaginationDetails = new ServerPaginationDetails(),
                    TransactionFilters = action.TransactionFilters,
                    LoadBalanceReportEntries = action.LoadBalanceReportEntries
                });
            }
        }
    }

    /// <summary>
    /// Takes the asset of every record of every transaction; the hash set removes duplicates, so
    /// two records of one asset yield one id.
    /// </summary>
    private void LoadAssets(IDispatcher dispatcher) =>
        dispatcher.Dispatch(new LoadAssetsActionRequest
        {
            AssetIds = _transactions
                .SelectMany(o => o.Records)
                .Select(o => o.Asset)
                .ToImmutableHashSet()
        });


    /// <summary>
    /// Dispatched only when the request asks for portfolio data; the ids are turned into a set.
    /// </summary>
    private void LoadPortfolioData(IDispatcher dispatcher, ILoadTransactionsActionRequest action)
    {
        if (action.LoadPortfolioData)
        {
            dispatcher.Dispatch(new LoadTransactionsPortfolioDataRequestAction
            {
                TransactionIds = _transactionIds.ToImmutableHashSet(),
                AssumedZeroBasis = action.AssumedZeroBasis
            });
        }
    }
}
