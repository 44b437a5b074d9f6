/*
 * Marks user-scoped assets as loading when a load is requested, unless the request is silent.
 */
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Global.Assets.Actions.LoadUserScopedAssets;

public class LoadUserScopedAssetsRequestReducer : Reducer<AssetsState, LoadUserScopedAssetsActionRequest>
{
    /// <summary>
    /// A request with Silent = true leaves the current value untouched, so a background refresh
    /// does not switch the view back to Loading.
    /// </summary>
    public override AssetsState Reduce(AssetsState state, LoadUserScopedAssetsActionRequest action) =>
        state with
        {
            UserScopedAssetsLoadingValue = action.Silent ? state.UserScopedAssetsLoadingValue : LoadingValue.Loading
        };
}
