/*
 * Marks the assets state as loading whenever a LoadAssetsActionRequest is dispatched, counting
 * pending loads so that overlapping requests stay Loading until all finish.
 */
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Global.Assets.Actions.LoadAssets;

/// <inheritdoc />
public class LoadAssetsRequestReducer : Reducer<AssetsState, LoadAssetsActionRequest>
{
    /// <inheritdoc />
    public override AssetsState Reduce(AssetsState state, LoadAssetsActionRequest action)
    {
        // Two overlapping requests raise the count to 2, so the first completion leaves 1 and the
        // state stays Loading.
        return state with
        {
            LoadingValue = LoadingValue.Loading,
            LoadingCount = state.LoadingCount + 1
        };
    }
}
