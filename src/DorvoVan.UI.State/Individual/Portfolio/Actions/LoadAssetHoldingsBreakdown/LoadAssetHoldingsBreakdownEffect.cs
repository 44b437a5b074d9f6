/*
 * Loads the per-wallet holdings breakdown of one asset for the current individual and stores it
 * through a LoadAssetHoldingsBreakdownAction keyed by that asset id. HandleAsync runs the request
 * and turns API, cancellation and HTTP failures into an ApiException. It lets the shared error
 * handler see that exception, then dispatches a failure action for the same asset so that asset's
 * entry leaves the loading state.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetHoldingsBreakdown;

public class LoadAssetHoldingsBreakdownEffect(
	IIndividualProvider individualProvider,
	ReportServiceClient client,
	IAdapter<AssetHoldingsBreakdownModel, AssetHoldingsWalletBreakdownModel> adapter,
	IApiRequestErrorHandler apiRequestErrorHandler)
	:IApiEffect<LoadAssetHoldingsBreakdownRequestAction>, IEffect
{
	private readonly IIndividualProvider _individualProvider = individualProvider;
	private readonly ReportServiceClient _client = client;
	private readonly IAdapter<AssetHoldingsBreakdownModel, AssetHoldingsWalletBreakdownModel> _adapter = adapter;
	private IApiRequestErrorHandler _apiRequestErrorHandler = apiRequestErrorHandler;

	public async Task HandleRequestAsync(LoadAssetHoldingsBreakdownRequestAction action, IDispatcher dispatcher)
	{
		var individualId = await _individualProvider.GetIndividualId();

		// Only the asset id narrows this request; no account or paging values are sent.
		var response = await _client.GetAssetHoldingsWalletBreakdownAsync(individualId, action.AssetId);

		var model = _adapter.ToLocal(response);

		// The key comes from the request rather than the response, so the result lands under the
		// same id the request reducer marked as loading.
		dispatcher.Dispatch(new LoadAssetHoldingsBreakdownAction(action.AssetId, model));
	}

	public ValueTask OnError(
		ApiException ex,
		bool wasErrorCodeHandled,
		LoadAssetHoldingsBreakdownRequestAction action,
		IDispatcher dispatcher)
	{
		// Dispatched regardless of wasErrorCodeHandled, carrying the asset id so the failed
		// reducer can replace that asset's loading entry.
		dispatcher.Dispatch(new LoadAssetHoldingsBreakdownRequestFailedAction(action.AssetId));
		return ValueTask.CompletedTask;
	}

	bool IEffect.ShouldReactToAction(object action) => action is LoadAssetHoldingsBreakdownRequestAction;

	async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
	{
		var requestAction = (LoadAssetHoldingsBreakdownRequestAction)action;
		ApiException error;

		try
		{
			await HandleRequestAsync(requestAction, dispatcher);
			return;
		}
		catch (ApiException apiException)
		{
			error = apiException;
		}
		catch (TaskCanceledException canceledException)
		{
			// A timeout-caused cancellation becomes 408 and any other cancellation 499; HTTP
			// failures below become 500, and other exception types are not caught.
			var statusCode = canceledException.InnerException is TimeoutException ? 408 : 499;
			error = new ApiException(canceledException.Message, statusCode, canceledException);
		}
		catch (HttpRequestException httpException)
		{
			error = new ApiException(httpException.Message, 500, httpException);
		}

		var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(error, false);
		await OnError(error, wasErrorCodeHandled, requestAction, dispatcher);
	}
}
