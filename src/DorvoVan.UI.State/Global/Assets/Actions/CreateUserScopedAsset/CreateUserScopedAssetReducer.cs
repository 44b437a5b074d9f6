/*
 * Handles the success action by clearing the user-scoped assets loading flag back to Loaded after
 * a create succeeds.
 */
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

// ReSharper disable once CheckNamespace
namespace DorvoVan.UI.State.Features.Global.Assets.Actions.CreateUserScopedAsset;

public class CreateUserScopedAssetReducer : Reducer<AssetsState, CreateUserScopedAssetAction>
{
    /// <summary>
    /// Leaves every other AssetsState field untouched, because `with` copies them.
    /// </summary>
    public override AssetsState Reduce(
        AssetsState state,
        CreateUserScopedAssetAction action
    ) => state with { UserScopedAssetsLoadingValue = LoadingValue.Loaded } ;
}
