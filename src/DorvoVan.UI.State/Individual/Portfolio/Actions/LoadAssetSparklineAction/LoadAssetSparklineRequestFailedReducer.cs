/*
 * After a failed sparkline fetch, marks the asset's sparkline Unloaded. The with-copy keeps the
 * other properties of the model GetSparklineForAsset returns, such as an earlier SvgString, and
 * SetItem stores it under the asset id.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetSparklineAction;

public class LoadAssetSparklineRequestFailedReducer : Reducer<PortfolioState, LoadAssetSparklineRequestFailed>
{
    public override PortfolioState Reduce(PortfolioState state, LoadAssetSparklineRequestFailed action)
    {
        var assetId = action.AssetId;

        var currentModel = state.GetSparklineForAsset(assetId) with
        {
            LoadingValue = LoadingValue.Unloaded
        };

        return state with
        {
            SparklineByAssetId = state.SparklineByAssetId.SetItem(assetId, currentModel)
        };
    }
}
