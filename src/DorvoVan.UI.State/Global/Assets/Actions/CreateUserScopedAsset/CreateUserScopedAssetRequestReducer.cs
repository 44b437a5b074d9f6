/*
 * Handles the create request by marking the user-scoped assets as Loading. This happens before the
 * effect's API call, which later dispatches success or failure.
 */
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

// ReSharper disable once CheckNamespace
namespace DorvoVan.UI.State.Features.Global.Assets.Actions.CreateUserScopedAsset;

public class CreateUserScopedAssetRequestReducer : Reducer<AssetsState, CreateUserScopedAssetActionRequest>
{
    /// <summary>
    /// This reducer only sets Loading; one of the other two reducers must run to return it to
    /// Loaded.
    /// </summary>
    public override AssetsState Reduce(
        AssetsState state,
        CreateUserScopedAssetActionRequest action
    ) => state with { UserScopedAssetsLoadingValue = LoadingValue.Loading } ;
}
