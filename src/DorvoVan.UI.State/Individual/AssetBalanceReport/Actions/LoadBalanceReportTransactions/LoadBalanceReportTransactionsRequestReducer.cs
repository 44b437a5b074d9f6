/*
 * Starts a transactions load by marking the list as loading and storing the request's filters,
 * sort direction, pagination details and RequestId as the current ones.
 */
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalanceReportTransactions;

public class LoadBalanceReportTransactionsRequestReducer : Reducer<AssetBalanceReportState, LoadBalanceReportTransactionsActionRequest>
{
    public override AssetBalanceReportState Reduce(AssetBalanceReportState state, LoadBalanceReportTransactionsActionRequest action)
    {
        // Balance entries and their loading value are left as they are; LoadBalancesRequest sets
        // those separately.
        return state with
        {
            TransactionsListLoadingValue = LoadingValue.Loading,
            TransactionFilters = action.TransactionFilters,
            SortDirection = action.SortDirection,
            ClientPaginationDetails = action.ClientPaginationDetails,
            CurrentRequestId = action.RequestId
        };
    }
}
