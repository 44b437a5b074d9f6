/*
 * Builds the starting selection for the balance report from the page URL: the initial asset, the
 * initial account and, on the first load only, the transaction filters and sort. It dispatches
 * that selection together with a request to load the individual's report assets.
 */
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalanceReportAssets;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.SelectBalanceReport;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.Common.Extensions;
using Fluxor;
using Microsoft.AspNetCore.Components;
using DorvoVan.UI.State.Extensions;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalanceReport;

public class LoadBalanceReportEffect : Effect<LoadBalanceReportAction>
{
   private readonly NavigationManager _navigationManager;

   public LoadBalanceReportEffect(NavigationManager navigationManager)
   {
      _navigationManager = navigationManager;
   }

   public override Task HandleAsync(LoadBalanceReportAction action, IDispatcher dispatcher)
   {
      var assetId = _navigationManager.ExtractQueryParam("InitialAssetId");
      // A missing parameter leaves the account id null, and a present one is converted to a Guid.
      var accountId = _navigationManager.ExtractQueryParam("InitialAccountId")?.ToGuid();

      var selectBalanceReportAction = new SelectBalanceReportAction(assetId, accountId);

      var transactionFiltersQueryString = _navigationManager.ExtractQueryParam(nameof(TransactionFiltersQuery));
      // URL filters apply only when InitialLoad is set; later loads select just the asset and
      // account.
      if (!string.IsNullOrEmpty(transactionFiltersQueryString) && action.InitialLoad)
      {
         // If the query string cannot be parsed, ToObject returns false and the selection keeps no
         // filters or sort direction.
         if (TransactionFiltersQuery.ToObject(transactionFiltersQueryString, out var query))
         {
            selectBalanceReportAction = selectBalanceReportAction with
            {
               TransactionFilters = TransactionFiltersQuery.ToFilter(query),
               SortDirection = query.SelectedSortDirection
            };
         }
      }

      // Both actions go out in one bulk dispatch, and the asset request carries the individual id
      // from the load action.
      dispatcher.BulkDispatch(new LoadBalanceReportAssetsActionRequest(action.IndividualId),
                              selectBalanceReportAction);
      return Task.CompletedTask;
   }
}
