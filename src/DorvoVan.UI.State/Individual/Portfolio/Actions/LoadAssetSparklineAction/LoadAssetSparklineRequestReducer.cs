/*
 * When a sparkline request is dispatched, marks the asset's sparkline Loading and copies the other
 * properties of the model GetSparklineForAsset returns. A previously loaded SvgString therefore
 * stays in state during the fetch.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetSparklineAction;

public class LoadAssetSparklineRequestReducer : Reducer<PortfolioState, LoadAssetSparklineRequest>
{
    public override PortfolioState Reduce(PortfolioState state, LoadAssetSparklineRequest action)
    {
        var assetId = action.AssetId;

        var currentModel = state.GetSparklineForAsset(assetId) with
        {
            LoadingValue = LoadingValue.Loading
        };

        return state with
        {
            SparklineByAssetId = state.SparklineByAssetId.SetItem(assetId, currentModel)
        };
    }
}
