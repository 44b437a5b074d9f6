/*
 * Handles the edit failure action by setting the flag back to Loaded, so a failed edit does not
 * leave Loading showing.
 */
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

// ReSharper disable once CheckNamespace
namespace DorvoVan.UI.State.Features.Global.Assets.Actions.EditUserScopedAsset;

public class EditUserScopedAssetRequestFailedReducer : Reducer<AssetsState, EditUserScopedAssetActionRequestFailed>
{
    /// <summary>
    /// This gives the same state as the success reducer; only the triggering action differs.
    /// </summary>
    public override AssetsState Reduce(
        AssetsState state,
        EditUserScopedAssetActionRequestFailed action
    ) => state with { UserScopedAssetsLoadingValue = LoadingValue.Loaded };
}
