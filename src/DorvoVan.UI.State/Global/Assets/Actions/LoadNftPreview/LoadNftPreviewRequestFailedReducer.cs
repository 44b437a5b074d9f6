/*
 * On failure it sets the asset's preview to Loaded, not to an error state. An existing entry keeps
 * its data, while a missing one becomes an empty preview.
 */
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Global.Assets.Actions.LoadNftPreview;

public class LoadNftPreviewRequestFailedReducer : Reducer<AssetsState, LoadNftPreviewRequestFailed>
{
	public override AssetsState Reduce(AssetsState state, LoadNftPreviewRequestFailed action)
	{
		return state with
		{
			NftPreviews = state.NftPreviews.SetItem(
				action.Asset.Id,
				state.NftPreviews.TryGetValue(action.Asset.Id, out var value)
					? value with { LoadingValue = LoadingValue.Loaded }
					: new() { LoadingValue = LoadingValue.Loaded })
		};
	}
}
