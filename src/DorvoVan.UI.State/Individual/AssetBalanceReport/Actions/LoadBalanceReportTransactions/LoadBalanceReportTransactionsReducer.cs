/*
 * Stores a loaded page of transaction ids with its server pagination details, replacing the
 * previous page. It marks only the transaction list as loaded and leaves the report's overall
 * LoadingValue unchanged.
 */
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalanceReportTransactions;

public class LoadBalanceReportTransactionsReducer : Reducer<AssetBalanceReportState, LoadBalanceReportTransactionsAction>
{
   public override AssetBalanceReportState Reduce(AssetBalanceReportState state, LoadBalanceReportTransactionsAction action) =>
      state with
      {
         TransactionIds = action.TransactionIds,
         ServerPaginationDetails = action.ServerPaginationDetails,
         TransactionsListLoadingValue = LoadingValue.Loaded
      };
}
