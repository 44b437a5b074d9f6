/*
 * Merges user-scoped assets and general assets into state, then marks user-scoped loading Loaded.
 */
using DorvoVan.UI.State.Features.Global.Assets.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Global.Assets.Actions.LoadUserScopedAssets
{
	public class LoadUserScopedAssetsReducer : Reducer<AssetsState, LoadUserScopedAssetsAction>
	{
		public override AssetsState Reduce(AssetsState state, LoadUserScopedAssetsAction action)
		{
			return state with
			{
				UserScopedAssets = state.UserScopedAssets.SetItems(action.UserScopedAssets),
				Assets = state.Assets.SetItems(action.Assets),
				UserScopedAssetsLoadingValue = Infrastructure.Loading.Models.LoadingValue.Loaded,
			};
		}
	}
}
