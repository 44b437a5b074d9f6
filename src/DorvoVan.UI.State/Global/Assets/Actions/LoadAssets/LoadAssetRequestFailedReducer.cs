/*
 * Releases one pending asset load when a load request fails, with the same count bookkeeping as
 * the success reducer but leaving the loaded assets unchanged.
 */
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Global.Assets.Actions.LoadAssets;

/// <inheritdoc />
public class LoadAssetRequestFailedReducer : Reducer<AssetsState, LoadAssetsActionRequestFailed>
{
    /// <inheritdoc />
    public override AssetsState Reduce(AssetsState state, LoadAssetsActionRequestFailed action)
    {
        // From a count of 2 this gives 1 and Loading; from 1 it gives 0 and Loaded; from 0 it
        // gives -1, so LoadingValue becomes Loading while LoadingCount is stored as 0.
        var count = state.LoadingCount - 1;
        
        return state with
        {
            LoadingValue = count == 0 ? LoadingValue.Loaded : LoadingValue.Loading,
            LoadingCount = count < 0 ? 0 : count
        };
    }
}
