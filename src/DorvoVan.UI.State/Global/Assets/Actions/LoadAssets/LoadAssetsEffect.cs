/*
 * Fetches the requested assets that AssetsState does not yet hold from the asset service,
 * dispatches them as a LoadAssetsAction and completes the request's Result with them.
 * HandleRequestAsync drops cached ids and then either skips the service or calls GetAssets.
 * GetAssets runs a filtered search when no ids remain, and otherwise fetches by id in batches no
 * larger than the limit. API, HTTP and cancellation errors pass through HandleRequestAsync to
 * IEffect.HandleAsync, which wraps them as ApiException and hands them to the error handler and
 * then OnError. Each outcome handled here dispatches either LoadAssetsAction or
 * LoadAssetsActionRequestFailed, and both lower the loading count raised by the request reducer.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.AssetService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using System.Collections.Immutable;
using System.Net.Http;
using Asset = DorvoVan.UI.State.Features.Global.Assets.Models.Asset;
using AssetService = DorvoVan.UI.API.Clients.AssetService;

namespace DorvoVan.UI.State.Features.Global.Assets.Actions.LoadAssets;

/// <inheritdoc cref="IApiEffect{TAction}" />
public class LoadAssetsEffect : IApiEffect<LoadAssetsActionRequest>
{
    private readonly IIndividualProvider _individualProvider;
    private readonly IState<AssetsState> _assetsState;
    /// <summary>
    /// Two adapters convert global and user scoped service assets into the same local Asset type,
    /// so both kinds end up in one collection.
    /// </summary>
    private readonly IAdapter<Asset, AssetService.Asset> _assetAdapter;
    private readonly IAdapter<Asset, AssetService.UserScopedAsset> _userScopedAssetAdapter;
    private readonly AssetServiceClient _client;
    /// <summary>
    /// Used only by IEffect.HandleAsync, before OnError runs.
    /// </summary>
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public LoadAssetsEffect(
        IIndividualProvider individualProvider,
        IState<AssetsState> assetsState,
        IAdapter<Asset, AssetService.Asset> assetAdapter,
        IAdapter<Asset, AssetService.UserScopedAsset> userScopedAssetAdapter,
        AssetServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _assetsState = assetsState;
        _assetAdapter = assetAdapter;
        _userScopedAssetAdapter = userScopedAssetAdapter;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(LoadAssetsActionRequest action, IDispatcher dispatcher)
    {
        try
        {
            // Assets should be cached once they have been farmed once
            var assets = action.AssetIds
                .Where(id => !_assetsState.Value.Assets.ContainsKey(id))
                .ToHashSet();
            // The service is skipped only when no uncached ids remain and there is no rank, query
            // or fiat filter. For example, ids ["a","b"] that are both cached and have no filters
            // give an empty array, and LoadAssetsAction is still dispatched so the loading count
            // drops. When uncached ids remain, they are fetched by id and the filters are not
            // sent.
            IReadOnlyCollection<Asset> response = assets.Count <= 0 && !action.Ranked.HasValue && string.IsNullOrEmpty(action.Query) && !action.IsFiat.HasValue
                ? Array.Empty<Asset>()
                : await GetAssets(assets, action.Limit, action.Query, action.Ranked, action.IsFiat);

            // ToImmutableDictionary throws on a duplicate Id in the response, and that exception
            // is caught below as a failure.
            dispatcher.Dispatch(new LoadAssetsAction(response.ToImmutableDictionary(k => k.Id, v => v)));

            action.Result?.SetResult(response);
        }
        catch (Exception ex) when (
            ex is not ApiException
            && ex is not HttpRequestException
            && ex is not TaskCanceledException
            )
        {
            // Only exceptions other than API, HTTP and cancellation errors reach this block;
            // awaiting callers get an empty collection instead of an exception.
            dispatcher.Dispatch(new LoadAssetsActionRequestFailed());
            action.Result?.TrySetResult([]);
        }
    }

    /// <inheritdoc />
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadAssetsActionRequest action, IDispatcher dispatcher)
    {
        // wasErrorCodeHandled does not change the outcome, because a failure is always dispatched
        // and Result is completed empty.
        dispatcher.Dispatch(new LoadAssetsActionRequestFailed());
        action.Result?.TrySetResult([]);
        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// limit caps both the search size and the number of ids sent in each by-id request.
    /// </summary>
    private async Task<IReadOnlyCollection<Asset>> GetAssets(
        IReadOnlyCollection<string> assetIds,
        int limit,
        string? query = default,
        RankFilter? ranked = default,
        bool? isFiat = default)
    {
        var loadedAssets = new List<Asset>();
        var individualId = await _individualProvider.GetIndividualId();

        void PopulateLoadedAssets(ICollection<AssetService.Asset> assets, ICollection<AssetService.UserScopedAsset>? userScopedAssets = default)
        {
            // Global assets are added before user scoped assets.
            loadedAssets.AddRange(assets.Select(asset => _assetAdapter.ToLocal(asset)));

            if (userScopedAssets is not null)
                loadedAssets.AddRange(userScopedAssets.Select(asset => _userScopedAssetAdapter.ToLocal(asset)));
        }

        // With no ids left to fetch, this is a filtered search, which returns no user scoped
        // assets.
        if (assetIds.Count == 0)
        {
            var results = await _client.SearchAssetsAsync(ranked, limit: limit, query: query, isFiat: isFiat);

            PopulateLoadedAssets(results);
        }
        else if (assetIds.Count > limit)
        {
            var requests = new List<Task<GetAssetsByIdResponse>>();
            // For 250 ids and a limit of 100 this gives ceiling(2.5) = 3 batches at offsets 0, 100
            // and 200; the last Take(200..300) yields only the remaining 50 ids.
            var count = (int)Math.Ceiling(assetIds.Count / (decimal)limit);

            for (var x = 0; x < count; x++)
            {
                var offset = limit * x;
                var subset = assetIds.Take(offset..(offset + limit));

                requests.Add(_client.GetAssetsByIdAsync(individualId, subset));
            }

            // The batch requests run concurrently. If any of them faults, WhenAll throws and
            // GetAssets returns nothing.
            await Task.WhenAll(requests);

            foreach (var t in requests.Where(t => t.IsCompletedSuccessfully))
            {
                PopulateLoadedAssets(t.Result.Assets, t.Result.UserScopedAssets);
            }
        }
        else
        {
            // Ids that fit within the limit are sent in a single request.
            var response = await _client.GetAssetsByIdAsync(individualId, assetIds);

            PopulateLoadedAssets(response.Assets, response.UserScopedAssets);
        }

        return loadedAssets;
    }

    bool IEffect.ShouldReactToAction(object action) => action is LoadAssetsActionRequest;

    /// <summary>
    /// Converts transport failures into ApiException so the shared error handler and OnError see a
    /// single exception type.
    /// </summary>
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((LoadAssetsActionRequest)action, dispatcher);
        }
        catch (ApiException ex1)
        {
            var wasHandled = await _apiRequestErrorHandler.TryHandleError(ex1);
            await OnError(ex1, wasHandled, (LoadAssetsActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException te)
        {
            // A timeout beneath the cancellation maps to 408, and any other cancellation maps to
            // 499.
            var ex = te?.InnerException is TimeoutException;
            var apiException = new ApiException(te!.Message, ex ? 408 : 499, te);

            var wasHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await OnError(apiException, wasHandled, (LoadAssetsActionRequest)action, dispatcher);
        }
        catch (HttpRequestException re)
        {
            // Any HTTP transport failure is reported as 500.
            var ex1 = new ApiException(re.Message, 500, re);
            var wasHandled = await _apiRequestErrorHandler.TryHandleError(ex1);
            await OnError(ex1, wasHandled, (LoadAssetsActionRequest)action, dispatcher);
        }
    }

    /// <summary>
    /// Predicate that eliminates any ids that have already been loaded
    /// </summary>
    /// <param name="id">Candidate asset id</param>
    /// <returns>Boolean representing whether or not id still has to be loaded</returns>
    private bool ShouldIdBeLoaded(string id) => !_assetsState.Value.Assets.ContainsKey(id);
}
