/*
 * Fetches an asset's NFT preview and dispatches either the preview or a failure action. A non-null
 * preview yields a success action keyed by the asset id. A null result or an ApiException
 * dispatches the failure action, so the preview's loading state is settled either way.
 */
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.State.Infrastructure.Services.NftPreview;
using Fluxor;

namespace DorvoVan.UI.State.Features.Global.Assets.Actions.LoadNftPreview;

public class LoadNftPreviewEffect : Effect<LoadNftPreviewActionRequest>
{
	private readonly INftPreviewService _nftPreviewService;

	public LoadNftPreviewEffect(INftPreviewService nftPreviewService)
	{
		_nftPreviewService = nftPreviewService;
	}

	public override async Task HandleAsync(
		LoadNftPreviewActionRequest action,
		IDispatcher dispatcher)
	{
		Models.NftPreview? nftPreview;
		try
		{
			nftPreview = await _nftPreviewService.GetPreview(action.Asset);
		}
		catch (ApiException ex)
		{
			// Only ApiException is caught here, and the failure action is dispatched through
			// OnError; any other exception type escapes HandleAsync.
			await OnError(ex, false, action, dispatcher);
			return;
		}

		// A null preview counts as a failure, so it takes the same path as the exception.
		if (nftPreview is not null)
		{
			dispatcher.Dispatch(new LoadNftPreviewAction(action.Asset.Id, nftPreview));
		}
		else
		{
			dispatcher.Dispatch(new LoadNftPreviewRequestFailed(action.Asset));
		}
	}

	/// <summary>
	/// Declared with new, so it hides the base member and only runs when called directly, as above.
	/// </summary>
	public new ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadNftPreviewActionRequest action, IDispatcher dispatcher)
	{
		dispatcher.Dispatch(new LoadNftPreviewRequestFailed(action.Asset));

		return ValueTask.CompletedTask;
	}
}
