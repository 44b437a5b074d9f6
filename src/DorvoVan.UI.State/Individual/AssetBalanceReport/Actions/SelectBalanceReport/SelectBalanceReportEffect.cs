/*
 * Handles a balance-report selection for an asset by building one set of transaction filters and
 * dispatching the requests that fill each part of the report. These parts are account options,
 * transaction type counts, the overview, the transaction page and the asset warning. Account
 * options are requested only when none are stored for the asset. The type counts and the
 * transaction page share the same filters.
 */
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadAccountOptionsForAsset;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadAssetWarning;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalanceReportTransactions;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadOverview;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionTypeCounts;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Models;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using Fluxor;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.SelectBalanceReport;

public class SelectBalanceReportEffect : Effect<SelectBalanceReportAction>
{
    private readonly IState<AssetBalanceReportState> _assetBalanceReportState;
    private readonly IState<AccountsState> _accountsState;


    public SelectBalanceReportEffect(IState<AssetBalanceReportState> assetBalanceReportState,
        IState<AccountsState> accountsState)
    {
        _assetBalanceReportState = assetBalanceReportState;
        _accountsState = accountsState;
    }

    public override Task HandleAsync(SelectBalanceReportAction action, IDispatcher dispatcher)
    {
        // Without an asset no loads are dispatched, although the reducer has already stored the
        // cleared selection.
        if (action.AssetId == null)
        {
            return Task.CompletedTask;
        }

        // Filters passed with the action are used as given. Otherwise the default filters keep
        // only non-ignored transactions for this asset, across the accounts
        // GetAssociatedAccountIds returns for the selected account.
        var transactionFilters = action.TransactionFilters ?? new TransactionFilters
        {
            NotIgnored = new FilterItemSingleValue<bool?>
            {
                Value = true,
                FieldName = "NotIgnored"
            },
            Assets = new FilterItemMultiValue<string>
            {
                Values = new HashSet<string> { action.AssetId }.ToImmutableHashSet(),
                FieldName = "Assets"
            },
            Accounts = new FilterItemMultiValue<Guid>
            {
                Values = _accountsState.Value.GetAssociatedAccountIds(action.AccountId).ToImmutableHashSet(),
                FieldName = "Accounts"
            }
        };

        // AccountIdsForAssetId serves as a cache, so account options load once per asset.
        if (!_assetBalanceReportState.Value.AccountIdsForAssetId.ContainsKey(action.AssetId))
        {
            dispatcher.Dispatch(new LoadAccountOptionsForAssetRequestAction(action.AssetId));
        }

        // Type counts fall back to Descending, while the transaction page falls back to the stored
        // sort direction, so the two can differ when the action sets no sort direction.
        dispatcher.Dispatch(
            new LoadTransactionTypeCountsActionRequest
            {
                TransactionFilters = transactionFilters,
                SortDirection = action.SortDirection ?? SortDirection.Descending
            });

        dispatcher.Dispatch(new LoadOverviewRequestAction(action.AssetId, action.AccountId));

        // Pagination reuses the stored page size, and when ServerPaginationDetails is null the
        // page numbers and query id are null as well.
        dispatcher.Dispatch(
            new LoadBalanceReportTransactionsActionRequest
            {
                ClientPaginationDetails = new ClientPaginationDetails
                {
                    PageItemLimit = _assetBalanceReportState.Value.PageSize,
                    PageNumbers = _assetBalanceReportState.Value.ServerPaginationDetails?.PageNumbers,
                    QueryId = _assetBalanceReportState.Value.ServerPaginationDetails?.QueryId
                },
                TransactionFilters = transactionFilters,
                SortDirection = action.SortDirection ?? _assetBalanceReportState.Value.SortDirection
            });

        dispatcher.Dispatch(new LoadAssetBalanceWarningRequestAction(action.AssetId, action.AccountId));

        return Task.CompletedTask;
    }
}
