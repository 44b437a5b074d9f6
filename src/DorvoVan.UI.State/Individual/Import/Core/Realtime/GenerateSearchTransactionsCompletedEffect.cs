/*
 * Reacts to a realtime GenerateSearchTransactionsCompleted message by reloading the transaction
 * data that the open page shows. HandleAsync gets the individual id, reduces the current URI to a
 * bare route, and switches on it. Each case dispatches load requests built from that page's Fluxor
 * state, so the page keeps its paging, filters and sort order. The injected states are only read
 * here, so every request uses whatever those states hold when the message arrives. Routes that
 * match no case dispatch nothing.
 */
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalanceReportTransactions;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportTransactions;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingCostBasisWarningTransactions;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionsFilterData;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionTypeCounts;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionWarnings;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using Fluxor;
using DorvoVan.Messaging.TransactionsService.Events;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Realtime
{
    /// <summary>
    /// Fluxor calls HandleAsync for each dispatched GenerateSearchTransactionsCompleted action.
    /// </summary>
    public class GenerateSearchTransactionsCompletedEffect : Effect<GenerateSearchTransactionsCompleted>
    {
        private readonly ILogger<GenerateSearchTransactionsCompletedEffect> _logger;
        /// <summary>
        /// Read-only state handles; each switch case reads only the one that belongs to its page.
        /// </summary>
        private readonly IState<TransactionWarningsState> _transactionWarningsState;
        private readonly IIndividualProvider _individualProvider;
        private readonly NavigationManager _navigationManager;
        private readonly IState<ImportState> _importState;
        private readonly IState<AssetBalanceReportState> _assetBalanceReportState;
        private readonly IState<Accounts.Core.Store.AccountsState> _accountsState;

        public GenerateSearchTransactionsCompletedEffect(
            ILogger<GenerateSearchTransactionsCompletedEffect> logger,
            IState<TransactionWarningsState> transactionWarningsState,
            NavigationManager navigationManager,
            IState<ImportState> importState,
            IState<AssetBalanceReportState> assetBalanceReportState, IIndividualProvider individualProvider,
            IState<Accounts.Core.Store.AccountsState> accountsState)
        {
            _logger = logger;
            _transactionWarningsState = transactionWarningsState;
            _individualProvider = individualProvider;
            _navigationManager = navigationManager;
            _importState = importState;
            _assetBalanceReportState = assetBalanceReportState;
            _accountsState = accountsState;
        }

        public override async Task HandleAsync(GenerateSearchTransactionsCompleted action, IDispatcher dispatcher)
        {
            _logger.LogInformation("[Realtime] - Event received for GenerateSearchTransactionsCompleted");

            // The id is awaited before the route is checked, so it is fetched even when no case
            // matches.
            var individualId = await _individualProvider.GetIndividualId();

            // If BaseUri is X/ and Uri is X/individual/import?x=1, Replace gives
            // /individual/import?x=1 and the split keeps /individual/import. Matching below is
            // exact and case-sensitive, so a trailing slash or a different case falls through.
            var route = _navigationManager.Uri
                .Replace(_navigationManager.BaseUri, "/")
                .Split("?")
                .FirstOrDefault();

            switch (route)
            {
                // The warnings list reloads silently, then type counts and the current
                // missing-cost-basis page reload with the warnings state's filters, page size,
                // page numbers and query id. The ! operators assume TransactionFilters is set on
                // this page.
                case "/individual/missing-basis-troubleshooting":
                    dispatcher.Dispatch(new LoadTransactionWarningsActionRequest(individualId)
                    {
                        SilentLoad = true
                    });
                    dispatcher.Dispatch(new LoadTransactionTypeCountsActionRequest
                    {
                        TransactionFilters = _transactionWarningsState.Value.TransactionFilters!
                    });
                    // LoadTransactionTypeCounts is false because the dispatch above already
                    // requests type counts; headers and portfolio data are not reloaded.
                    dispatcher.Dispatch(new LoadMissingCostBasisWarningTransactionsActionRequest(individualId)
                    {
                        ClientPaginationDetails = new ClientPaginationDetails
                        {
                            PageItemLimit = _transactionWarningsState.Value.PageSize,
                            PageNumbers = _transactionWarningsState.Value.ServerPaginationDetails?.PageNumbers,
                            QueryId = _transactionWarningsState.Value.ServerPaginationDetails?.QueryId
                        },
                        TransactionFilters = _transactionWarningsState.Value.TransactionFilters!,
                        SortDirection = _transactionWarningsState.Value.SortDirection,
                        LoadGroupHeaders = false,
                        LoadPortfolioData = false,
                        LoadTransactionTypeCounts = false
                    });
                    break;
                // These three pages share one reload: warnings and filter data load silently. Type
                // counts use a fresh filter with only NotIgnored set to true, not any
                // page-specific filters.
                case "/individual/transactions":
                case "/individual/classify":
                case "/individual/review":
                    dispatcher.Dispatch(new LoadTransactionWarningsActionRequest(individualId)
                    {
                        SilentLoad = true
                    });
                    dispatcher.Dispatch(new LoadTransactionsFilterDataRequestAction(individualId)
                    {
                        SilentLoad = true
                    });
                    dispatcher.Dispatch(new LoadTransactionTypeCountsActionRequest
                    {
                        TransactionFilters = new TransactionFilters
                        {
                            NotIgnored = new() { Value = true, FieldName = "NotIgnored" }
                        }
                    });
                    break;
                case "/individual/import":
                    dispatcher.Dispatch(new LoadTransactionsFilterDataRequestAction(individualId)
                    {
                        SilentLoad = true
                    });

                    // Turns the selected account id into the account filter that the transaction
                    // request needs.
                    var accountFilter = _accountsState.Value.GetPlatformAccountFilter(_importState.Value.SelectedAccountId);

                    // Only load the transactions if an account is selected
                    if (accountFilter != null)
                    {
                        // ServerPaginationDetails may be null before a first load, and PageNumbers
                        // and QueryId are then sent as null.
                        dispatcher.Dispatch(new LoadImportTransactionsActionRequest(individualId)
                        {
                            ClientPaginationDetails = new ClientPaginationDetails
                            {
                                PageItemLimit = _importState.Value.PageSize,
                                PageNumbers = _importState.Value.ServerPaginationDetails?.PageNumbers,
                                QueryId = _importState.Value.ServerPaginationDetails?.QueryId
                            },
                            TransactionFilters = (_importState.Value.TransactionFilters ?? new()) with
                            {
                                Accounts = accountFilter
                            },
                            SortDirection = _importState.Value.SortDirection,
                            LoadPortfolioData = false,
                            LoadGroupHeaders = false
                        });
                    }
                    break;
                case "/individual/asset-balance-report":
                    // Passes the report state's pagination, filters and sort order through
                    // unchanged, with LoadBalanceReportEntries set to false.
                    dispatcher.Dispatch(new LoadBalanceReportTransactionsActionRequest
                    {
                        ClientPaginationDetails = _assetBalanceReportState.Value.ClientPaginationDetails,
                        TransactionFilters = _assetBalanceReportState.Value.TransactionFilters,
                        SortDirection = _assetBalanceReportState.Value.SortDirection,
                        LoadBalanceReportEntries = false
                    });
                    break;
            }
        }
    }
}
