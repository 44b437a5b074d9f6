/*
 * Handles the edit success action by returning the user-scoped assets loading flag to Loaded.
 */
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

// ReSharper disable once CheckNamespace
namespace DorvoVan.UI.State.Features.Global.Assets.Actions.EditUserScopedAsset;

public class EditUserScopedAssetReducer : Reducer<AssetsState, EditUserScopedAssetAction>
{
    /// <summary>
    /// All other AssetsState fields are copied unchanged by `with`.
    /// </summary>
    public override AssetsState Reduce(
        AssetsState state,
        EditUserScopedAssetAction action
    ) => state with { UserScopedAssetsLoadingValue = LoadingValue.Loaded } ;
}
