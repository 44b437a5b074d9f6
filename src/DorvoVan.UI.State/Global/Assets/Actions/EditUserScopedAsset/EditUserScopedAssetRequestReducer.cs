/*
 * Handles the edit request by marking user-scoped assets as Loading until the effect dispatches
 * success or failure.
 */
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

// ReSharper disable once CheckNamespace
namespace DorvoVan.UI.State.Features.Global.Assets.Actions.EditUserScopedAsset;

public class EditUserScopedAssetRequestReducer : Reducer<AssetsState, EditUserScopedAssetActionRequest>
{
    /// <summary>
    /// This reducer only sets Loading; the success or failure reducer must follow to restore
    /// Loaded.
    /// </summary>
    public override AssetsState Reduce(
        AssetsState state,
        EditUserScopedAssetActionRequest action
    ) => state with { UserScopedAssetsLoadingValue = LoadingValue.Loading } ;
}
