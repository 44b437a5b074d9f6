/*
 * Stores the fetched preview under its asset id and marks it Loaded, replacing any Loading entry
 * set earlier.
 */
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Global.Assets.Actions.LoadNftPreview;

public class LoadNftPreviewReducer : Reducer<AssetsState, LoadNftPreviewAction>
{
	public override AssetsState Reduce(AssetsState state, LoadNftPreviewAction action)
	{
		return state with
		{
			NftPreviews = state.NftPreviews.SetItem(action.AssetId, action.NftPreview with { LoadingValue = LoadingValue.Loaded })
		};
	}
}
