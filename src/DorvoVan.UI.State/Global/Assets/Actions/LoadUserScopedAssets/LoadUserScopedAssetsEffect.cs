/*
 * Loads the current individual's user-scoped assets from the asset service and dispatches them
 * into the store as two dictionaries. Fluxor checks ShouldReactToAction, then calls HandleAsync,
 * which runs HandleRequestAsync inside a try block. On success a LoadUserScopedAssetsAction is
 * dispatched. API, cancellation and HTTP failures are turned into an ApiException and passed to
 * the shared error handler, and then OnError dispatches LoadUserScopedAssetsActionRequestFailed.
 */
using System.Collections.Immutable;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.AssetService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using LocalAsset = DorvoVan.UI.State.Features.Global.Assets.Models.Asset;
using RemoteUserScopedAsset = DorvoVan.UI.API.Clients.AssetService.UserScopedAsset;
using UserScopedAsset = DorvoVan.UI.State.Features.Global.Assets.Models.UserScopedAsset;

namespace DorvoVan.UI.State.Features.Global.Assets.Actions.LoadUserScopedAssets;

public class LoadUserScopedAssetsEffect : IApiEffect<LoadUserScopedAssetsActionRequest>, IEffect
{
    private readonly IIndividualProvider _individualProvider;
    private readonly AssetServiceClient _client;

    private readonly IAdapter<UserScopedAsset, RemoteUserScopedAsset> _userScopedAssetAdapter;
    private readonly IAdapter<LocalAsset, RemoteUserScopedAsset> _assetAdapter;
    private IApiRequestErrorHandler _apiRequestErrorHandler;
    
    public LoadUserScopedAssetsEffect(IIndividualProvider individualProvider, AssetServiceClient client,
        IAdapter<UserScopedAsset, RemoteUserScopedAsset> userScopedAssetAdapter,
        IAdapter<LocalAsset, RemoteUserScopedAsset> assetAdapter,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _client = client;
        _userScopedAssetAdapter = userScopedAssetAdapter;
        _assetAdapter = assetAdapter;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }
    
    public async Task HandleRequestAsync(LoadUserScopedAssetsActionRequest action, IDispatcher dispatcher)
    {
        // { userScopedAssetId: userScopedAsset }
        var individualId = await _individualProvider.GetIndividualId();
        // The same remote list feeds both dictionaries below, so each remote entry appears once in
        // each.
        var assets = await _client.GetUserScopedAssetsAsync(individualId);
        // Keyed by the adapter's Id; duplicate Ids make ToImmutableDictionary throw
        // ArgumentException, which no catch clause in HandleAsync intercepts. An empty response
        // yields empty dictionaries.
        var userScopedAssets = assets.Select(o => _userScopedAssetAdapter.ToLocal(o))
            .ToImmutableDictionary(k => k.Id, v => v);
        
        // Same entries converted through the asset adapter, keyed by that adapter's Id.
        var assetsDictionary = assets.Select(o => _assetAdapter.ToLocal(o))
            .ToImmutableDictionary(k => k.Id, v => v);
        
        dispatcher.Dispatch(new LoadUserScopedAssetsAction(userScopedAssets, assetsDictionary));
    }

    /// <summary>
    /// Ignores the exception and whether it was handled; every caught failure dispatches the same
    /// failed action.
    /// </summary>
    public ValueTask OnError(API.Clients.Exceptions.ApiException ex, bool wasErrorCodeHandled,
        LoadUserScopedAssetsActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new LoadUserScopedAssetsActionRequestFailed());

        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Only request actions reach HandleAsync, whose cast depends on this check.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action) => action is LoadUserScopedAssetsActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (LoadUserScopedAssetsActionRequest)action;
        ApiException apiException;
        try
        {
            await HandleRequestAsync(request, dispatcher);
            return;
        }
        catch (ApiException ex)
        {
            apiException = ex;
        }
        catch (TaskCanceledException ex)
        {
            // A cancellation caused by a timeout maps to 408 (Request Timeout); any other
            // cancellation maps to 499.
            var statusCode = ex.InnerException is TimeoutException ? 408 : 499;
            apiException = new ApiException(ex.Message, statusCode, ex);
        }
        catch (HttpRequestException ex)
        {
            // Transport failures are reported as status 500, with the original exception kept as
            // inner.
            apiException = new ApiException(ex.Message, 500, ex);
        }

        // The handler runs first so its result can be passed to OnError; exception types not
        // caught above propagate to the caller.
        var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
        await OnError(apiException, wasErrorCodeHandled, request, dispatcher);
    }
}
