/*
 * Turns a LoadAssetHoldingsRequestAction into a report-service call for the current individual's
 * holdings window. The response is adapted to the local model, then dispatched together with
 * follow-up requests for the assets it names. Fluxor drives the IEffect members:
 * ShouldReactToAction filters the action, and HandleAsync casts it and runs HandleRequestAsync.
 * Any API, cancellation or HTTP failure is turned into an ApiException, passed to the shared error
 * handler, and then reported through OnError.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Extensions;
using DorvoVan.UI.State.Features.Global.Assets.Actions.LoadAssets;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetPercentChange;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using System.Collections.Immutable;
using AssetHoldingsModel = DorvoVan.UI.State.Features.Individual.Portfolio.Models.AssetHoldingsModel;
using ApiAssetHoldingsModel = DorvoVan.UI.API.Clients.ReportService.AssetHoldingsModel;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetHoldings;

public class LoadAssetHoldingsEffect(
	IIndividualProvider individualProvider,
	ReportServiceClient client,
	IAdapter<AssetHoldingsModel, ApiAssetHoldingsModel> adapter,
	IApiRequestErrorHandler apiRequestErrorHandler)
	: IApiEffect<LoadAssetHoldingsRequestAction>, IEffect
{
	private readonly IIndividualProvider _individualProvider = individualProvider;
	private readonly ReportServiceClient _client = client;
	private readonly IAdapter<AssetHoldingsModel, ApiAssetHoldingsModel> _adapter = adapter;
	private readonly IApiRequestErrorHandler _apiRequestErrorHandler = apiRequestErrorHandler;

	public async Task HandleRequestAsync(LoadAssetHoldingsRequestAction action, IDispatcher dispatcher)
	{
		// all accounts option is considered as null to the API
		var platformAccountId = action.PlatformAccountId is var allAccountsOption
		                        && allAccountsOption == AssetHoldings.AllAccountsOption
			? null
			: action.PlatformAccountId;

		var individualId = await _individualProvider.GetIndividualId();

		// StartIndex and ItemCount pick the window; for example, StartIndex 20 and ItemCount 10
		// ask for ten records beginning at position 20.
		var response = await _client.GetAssetHoldingsAsync(
			individualId,
			platformAccountId,
			action.SortByMarketValue,
			action.Asset,
			action.StartIndex,
			action.ItemCount);

		var model = _adapter.ToLocal(response);

		// Collects this window's asset ids without duplicates, so each follow-up request asks for
		// an asset once even if several entries share it.
		var assetIds = model.Entries
			.Select(a => a.AssetId)
			.ToImmutableHashSet();

		// The result and both follow-up requests go out in one BulkDispatch; SilentLoad becomes
		// ReplaceEntries, and StartIndex and ItemCount are echoed so the entries can be placed in
		// their window.
		dispatcher.BulkDispatch(
			new LoadAssetHoldingsAction(model) {StartIndex = action.StartIndex, ItemCount = action.ItemCount, ReplaceEntries = action.SilentLoad},
			new LoadAssetsActionRequest {AssetIds = assetIds},
			new LoadAssetPercentChangeRequestAction(assetIds));
	}

	public ValueTask OnError(
		ApiException ex,
		bool wasErrorCodeHandled,
		LoadAssetHoldingsRequestAction action,
		IDispatcher dispatcher)
	{
		// Dispatched whether or not the error handler dealt with the status code.
		dispatcher.Dispatch(new LoadAssetHoldingsRequestFailed());
		return ValueTask.CompletedTask;
	}

	bool IEffect.ShouldReactToAction(object action) => action is LoadAssetHoldingsRequestAction;

	async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
	{
		var requestAction = (LoadAssetHoldingsRequestAction)action;
		ApiException error;

		// Only these three exception types are caught; any other exception leaves HandleAsync
		// without reaching the error handler or OnError.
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
			// Cancellation caused by a timeout is reported as 408 and any other cancellation as
			// 499, so the error handler always receives a status code.
			var statusCode = canceledException.InnerException is TimeoutException ? 408 : 499;
			error = new ApiException(canceledException.Message, statusCode, canceledException);
		}
		catch (HttpRequestException httpException)
		{
			error = new ApiException(httpException.Message, 500, httpException);
		}

		// The shared handler sees the error first, and its result is passed on to OnError.
		var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(error, false);
		await OnError(error, wasErrorCodeHandled, requestAction, dispatcher);
	}
}
