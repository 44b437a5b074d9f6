/*
 * After a successful assets request, replaces the stored asset ids with the fetched list and marks
 * the report as loaded. The new list replaces the old one instead of being merged with it.
 */
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalanceReportAssets;

public class LoadBalanceReportAssetsReducer : Reducer<AssetBalanceReportState, LoadBalanceReportAssetsAction>
{
   public override AssetBalanceReportState Reduce(AssetBalanceReportState state, LoadBalanceReportAssetsAction action) =>
      state with
      {
         LoadingValue = LoadingValue.Loaded,
         AssetIds = action.AssetIds
      };
}
