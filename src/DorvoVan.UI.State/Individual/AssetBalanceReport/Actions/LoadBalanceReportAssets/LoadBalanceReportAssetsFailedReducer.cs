/*
 * After a failed assets request, marks the report state as loaded so the loading flag set by
 * LoadBalanceReportReducer is cleared. It leaves the asset ids and other fields unchanged.
 */
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalanceReportAssets;

public class LoadBalanceReportAssetsFailedReducer : Reducer<AssetBalanceReportState, LoadBalanceReportAssetsRequestFailed>
{
   public override AssetBalanceReportState Reduce(AssetBalanceReportState state, LoadBalanceReportAssetsRequestFailed action) =>
      state with
      {
         LoadingValue = LoadingValue.Loaded
      };
}
