/*
 * Runs a platform search in steps. A request action marks the search state as loading. An effect
 * calls the platforms service, converts each result through the adapter and dispatches the
 * results, or dispatches a failure action on API, cancellation or HTTP errors. Reducers then store
 * the results ordered by promoted position, or on failure only end loading, so the request and its
 * outcome pair through the search state's loading flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.PlatformsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Platforms.Constants;
using DorvoVan.UI.State.Features.Global.Platforms.Enums;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.Common.Extensions;
using Fluxor;

namespace DorvoVan.UI.State.Features.Global.Platforms.Actions.SearchPlatforms;

public record SearchPlatformsAction
{
	public IImmutableList<Platform> Platforms { get; init; } = ImmutableList<Platform>.Empty;
}

public record SearchPlatformsActionRequest(
	string SearchTerm, 
	IEnumerable<PlatformType> PlatformTypes);

public record SearchPlatformsRequestFailed;

public class SearchPlatformsEffect : IApiEffect<SearchPlatformsActionRequest>, IEffect
{
	private readonly PlatformsServiceClient _client;
	private readonly IAdapter<Platform, CryptoPlatformDTO> _adapter;
	private IApiRequestErrorHandler _apiRequestErrorHandler;
	
	public SearchPlatformsEffect(
		PlatformsServiceClient client,
		IAdapter<Platform, CryptoPlatformDTO> adapter,
		IApiRequestErrorHandler apiRequestErrorHandler)
	{
		_client = client;
		_adapter = adapter;
		_apiRequestErrorHandler = apiRequestErrorHandler;
	}
	

	/// <summary>
	/// Reacts only to search requests, so result and failure actions pass by this effect.
	/// </summary>
	bool IEffect.ShouldReactToAction(object action)
	{
		return action is SearchPlatformsActionRequest;
	}

	async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
	{
		try
		{
			await HandleRequestAsync((SearchPlatformsActionRequest)action, dispatcher);
		}
		catch (ApiException ex)
		{
			// Whatever the handler reports, OnError dispatches the failure action, so loading ends
			// on these three exception kinds; other exceptions are not caught here.
			var wasErrorHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
			await OnError(ex, wasErrorHandled, (SearchPlatformsActionRequest) action, dispatcher);
		}
		catch (TaskCanceledException ex)
		{
			// A cancellation caused by a timeout becomes status 408 and any other cancellation
			// becomes 499; a transport failure below becomes 500, so the error handler always
			// receives one exception type.
			var isTimeout = ex.InnerException is TimeoutException;
			var apiException = new ApiException(ex.Message, isTimeout ? 408: 499 , ex);
			var wasErrorHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
			await OnError(apiException, wasErrorHandled, (SearchPlatformsActionRequest) action, dispatcher);
		}
		catch (HttpRequestException ex)
		{
			var apiException = new ApiException(ex.Message, 500, ex);
			var wasErrorHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
			await OnError(apiException, wasErrorHandled, (SearchPlatformsActionRequest) action, dispatcher);
		}
	}
	
	public async Task HandleRequestAsync(SearchPlatformsActionRequest action, IDispatcher dispatcher)
	{
		// With no types given, null is passed instead of an empty sequence; otherwise each type is
		// cast by its numeric value to the client's enum.
		var platformTypes = action.PlatformTypes.Any() ? 
			action.PlatformTypes.Select(o => (CryptoPlatformType)o)
			: null!;
			
		var searchResults = 
			await _client.SearchPlatformsAsync(action.SearchTerm, platformTypes);

		dispatcher.Dispatch(new SearchPlatformsAction
		{
			Platforms = searchResults.Select(o =>
			{
				return _adapter.ToLocal(o);
			}).ToImmutableList()
		});
	}

	public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, SearchPlatformsActionRequest action, IDispatcher dispatcher)
	{
		// The handled flag and the exception are ignored, so the same failure action is dispatched
		// either way.
		dispatcher.Dispatch(new SearchPlatformsRequestFailed());
		return ValueTask.CompletedTask;
	}
}

public class SearchPlatformsRequestReducer : Reducer<PlatformSearchState, SearchPlatformsActionRequest>
{
	public override PlatformSearchState Reduce(PlatformSearchState state, SearchPlatformsActionRequest action)
	{
		// Previous platforms stay in state while loading.
		return state with { LoadingValue = LoadingValue.Loading };
	}
}

public class SearchPlatformsReducer : Reducer<PlatformSearchState, SearchPlatformsAction>
{
	public override PlatformSearchState Reduce(PlatformSearchState state, SearchPlatformsAction action)
	{
		return state with
		{
			LoadingValue = LoadingValue.Loaded,
			Platforms = action.Platforms
				.OrderBy(PromotedPlatformIndex)
				.ToImmutableList(),
		};
	}

	private static int PromotedPlatformIndex(Platform platform)
	{
		// Platforms missing from the promoted map get int.MaxValue and, because OrderBy is stable,
		// stay after promoted ones in API order; for example, with map {5:0, 9:1}, results [3, 9,
		// 5] sort to [5, 9, 3].
		return Constants.Constants.PromotedPlatformOrder
			.GetValueOrCustomDefault(platform.Id, int.MaxValue);
	}
}

public class SearchPlatformsFailedReducer : Reducer<PlatformSearchState, SearchPlatformsRequestFailed>
{

	public override PlatformSearchState Reduce(PlatformSearchState state, SearchPlatformsRequestFailed action)
	{
		// Only the flag changes, so the last successful results remain in state.
		return state with { LoadingValue = LoadingValue.Loaded };
	}
}
