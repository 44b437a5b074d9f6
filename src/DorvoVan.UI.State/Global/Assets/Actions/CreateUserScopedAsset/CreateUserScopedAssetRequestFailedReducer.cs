/*
 * Handles the failure action by setting the flag back to Loaded, so a failed create does not leave
 * the assets stuck in Loading.
 */
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

// ReSharper disable once CheckNamespace
namespace DorvoVan.UI.State.Features.Global.Assets.Actions.CreateUserScopedAsset;

public class CreateUserScopedAssetRequestFailedReducer : Reducer<AssetsState, CreateUserScopedAssetActionRequestFailed>
{
    /// <summary>
    /// Success and failure produce the same loading state; only the dispatched action type differs.
    /// </summary>
    public override AssetsState Reduce(
        AssetsState state,
        CreateUserScopedAssetActionRequestFailed action
    ) => state with { UserScopedAssetsLoadingValue = LoadingValue.Loaded };
}
