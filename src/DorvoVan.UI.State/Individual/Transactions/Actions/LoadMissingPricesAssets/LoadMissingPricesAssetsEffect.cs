/*
 * Fetches missing price information for the current individual, converts each entry with an
 * adapter, then dispatches an asset load for the affected ids followed by the result action.
 * HandleAsync maps ApiException, cancellation and HTTP failures to one ApiException, lets the
 * shared error handler inspect it, then dispatches the failure action through OnError.
 */
using System.Collections.Immutable;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Assets.Actions.LoadAssets;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using static DorvoVan.UI.API.Clients.TransactionsService.TransactionsServiceClient;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingPricesAssets;

public class LoadMissingPricesAssetsEffect : IApiEffect<LoadMissingPricesAssetsActionRequest>, IEffect
{
    private readonly TransactionsServiceClient _client;
    private readonly IIndividualProvider _individualProvider;
    private readonly IAdapter<Models.MissingAssetPriceInfo, API.Clients.TransactionsService.MissingAssetPriceInfo> _missingAssetPriceInfoAdapter;
    private IApiRequestErrorHandler _apiRequestErrorHandler;
    
    public async Task HandleRequestAsync(LoadMissingPricesAssetsActionRequest action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();
        
        // Each key is kept as is, and each value list is mapped element by element to the local
        // model; an empty response yields an empty dictionary.
        var missingAssetPrices = (await _client.GetMissingPricesAssetsAsync(individualId))
            .ToImmutableDictionary(
                k => k.Key,
                v => v.Value.Select(o => _missingAssetPriceInfoAdapter.ToLocal(o))
                    .ToImmutableList());

        // The dictionary keys are sent as asset ids, so asset data is requested before the missing
        // prices are stored; with no keys, the set is empty.
        dispatcher.Dispatch(new LoadAssetsActionRequest
        { 
            AssetIds = missingAssetPrices.Keys.ToImmutableHashSet()
        });
        
        dispatcher.Dispatch(new LoadMissingPricesAssetsAction(missingAssetPrices));
    }

    /// <summary>
    /// Ignores the exception details and whether the error was handled; every failure reaching here
    /// just ends the loading state.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadMissingPricesAssetsActionRequest action,
        IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new LoadMissingPricesAssetsActionRequestFailed());
        
        return ValueTask.CompletedTask;
    }

    public LoadMissingPricesAssetsEffect(TransactionsServiceClient client, IIndividualProvider individualProvider,
        IAdapter<Models.MissingAssetPriceInfo, API.Clients.TransactionsService.MissingAssetPriceInfo> missingAssetPriceInfoAdapter,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _client = client;
        _individualProvider = individualProvider;
        _missingAssetPriceInfoAdapter = missingAssetPriceInfoAdapter;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    bool IEffect.ShouldReactToAction(object action) => action is LoadMissingPricesAssetsActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        ApiException apiException;
        
        try
        {
            await HandleRequestAsync((LoadMissingPricesAssetsActionRequest)action, dispatcher);
            
            return;
        }
        catch (ApiException e)
        {
            apiException = e;
        }
        catch (TaskCanceledException e)
        {
            // Timeout-caused cancellation maps to 408, other cancellation to 499, and HTTP
            // failures below to 500.
            apiException = new ApiException(e.Message, e.InnerException is TimeoutException ? 408 : 499, e);
        }
        catch (HttpRequestException e)
        {
            apiException = new ApiException(e.Message, 500, e);
        }
        
        // Only the three caught types reach this point; any other exception propagates out of
        // HandleAsync without OnError running.
        var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
        
        await OnError(apiException, wasErrorCodeHandled, (LoadMissingPricesAssetsActionRequest)action, dispatcher);
    }
}
