/*
 * Marks the report state as loading when a load starts. LoadBalanceReportAssetsReducer or
 * LoadBalanceReportAssetsFailedReducer later sets it back to loaded.
 */
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalanceReport;

public class LoadBalanceReportReducer : Reducer<AssetBalanceReportState, LoadBalanceReportAction>
{
   public override AssetBalanceReportState Reduce(AssetBalanceReportState state, LoadBalanceReportAction action)
   {
      return state with { LoadingValue = LoadingValue.Loading };
   }
}
