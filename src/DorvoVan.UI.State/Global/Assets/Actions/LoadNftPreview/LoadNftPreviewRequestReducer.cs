/*
 * Marks the asset's preview Loading before the fetch, keeping existing preview data. If there is
 * no entry yet, it adds an empty preview in the Loading state.
 */
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Global.Assets.Actions.LoadNftPreview;

public class LoadNftPreviewRequestReducer : Reducer<AssetsState, LoadNftPreviewActionRequest>
{
	public override AssetsState Reduce(AssetsState state, LoadNftPreviewActionRequest action)
	{
		return state with
		{
			NftPreviews = state.NftPreviews.SetItem(
				action.Asset.Id,
				state.NftPreviews.TryGetValue(action.Asset.Id, out var value)
					? value with { LoadingValue = LoadingValue.Loading }
					: new() { LoadingValue = LoadingValue.Loading })
		};
	}
}
