/*
 * Stores a fetched sparkline for its asset by replacing any existing entry with a fresh
 * AssetSparkline that holds the decoded text and is marked Loaded. Properties not set here take
 * the new model's defaults rather than the old entry's values.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetSparklineAction;

public class LoadAssetSparklineReducer : Reducer<PortfolioState, LoadAssetSparklineAction>
{
    public override PortfolioState Reduce(PortfolioState state, LoadAssetSparklineAction action)
    {
        var assetId = action.AssetId;

        return state with
        {
            SparklineByAssetId = state.SparklineByAssetId.SetItem(
                assetId,
                new AssetSparkline(assetId)
                {
                    SvgString = action.SvgSparkline,
                    LoadingValue = LoadingValue.Loaded
                })
        };
    }
}
