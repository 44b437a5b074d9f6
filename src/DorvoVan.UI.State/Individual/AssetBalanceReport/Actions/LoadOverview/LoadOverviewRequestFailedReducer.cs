/*
 * When loading an overview fails, stores a default overview marked Loaded under the key built from
 * the asset id and platform account id. Any earlier overview for that key is replaced, so the key
 * no longer reads as loading. Overviews under other keys are left untouched.
 */
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadOverview;

public class LoadOverviewRequestFailedReducer
    : Reducer<AssetBalanceReportState, LoadOverviewRequestFailed>
{
    public override AssetBalanceReportState Reduce(AssetBalanceReportState state, LoadOverviewRequestFailed action)
    {
        var emptyOverview = new AssetBalanceOverview { LoadingValue = LoadingValue.Loaded };

        var nextState = state with
        {
            AssetBalanceOverviewForAsset = state.AssetBalanceOverviewForAsset.SetItem(
                AssetBalanceReportKey.Create(action.AssetId, action.PlatformAccountId),
                emptyOverview
            )
        };

        return nextState;
    }
}
