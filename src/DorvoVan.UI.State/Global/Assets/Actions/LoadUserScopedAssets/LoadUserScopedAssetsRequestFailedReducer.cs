/*
 * After a failed user-scoped asset request, it marks loading Loaded and leaves all asset data
 * unchanged.
 */
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Global.Assets.Actions.LoadUserScopedAssets
{
	public class LoadUserScopedAssetsRequestFailedReducer : Reducer<AssetsState, LoadUserScopedAssetsActionRequestFailed>
	{
		public override AssetsState Reduce(AssetsState state, LoadUserScopedAssetsActionRequestFailed action)
		{
			return state with
			{
				UserScopedAssetsLoadingValue = LoadingValue.Loaded
			};
		}
	}
}
