/*
 * Sends a create-asset-map request to the transactions service and dispatches the outcome into the
 * store. The local settings filter is converted to the remote type, the individual id is fetched,
 * and the setting the server returns is adapted back into a local AssetMap. On success the effect
 * dispatches the created map and then asks for the affected asset to be reloaded. On an API error
 * it dispatches only the failure action, so the reducers can clear the loading flag.
 */
using System.Threading.Tasks;
using DorvoVan.Common.Enums;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using System.Collections.Immutable;
using System.Net.Http;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.State.Features.Global.Assets.Actions.LoadAssets;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.CreateAssetMap;

public class CreateAssetMapEffect(
    IIndividualProvider individualProvider,
    IAdapter<AssetMap, SharedSymbolSetting> adapter,
    IAdapter<Models.SettingsFilter, DorvoVan.UI.API.Clients.TransactionsService.SettingsFilter> settingsFilterAdapter,
    TransactionsServiceClient txsClient,
    IApiRequestErrorHandler apiRequestErrorHandler
    ) : IApiEffect<CreateAssetMapActionRequest>
{
    public IApiRequestErrorHandler ApiRequestErrorHandler => apiRequestErrorHandler;

    public async Task HandleRequestAsync(CreateAssetMapActionRequest action, IDispatcher dispatcher)
    {
        var command = new CreateSharedSymbolSettingsCommand()
        {
            AssetId = action.AssetId,
            TickerSymbol = action.TickerSymbol,
            SettingsFilter = settingsFilterAdapter.ToRemote(action.SettingsFilter)
        };
        
        // The id is fetched after the command is built and before the call, because the service
        // endpoint is scoped to one individual.
        var individualId = await individualProvider.GetIndividualId();

        var assetMap = await txsClient.CreateSharedSymbolAsync(individualId, command);

        // The created map is dispatched before the asset reload request, so state already holds
        // the new map when the reload begins.
        dispatcher.Dispatch(new CreateAssetMapAction()
        {
            AssetMap = adapter.ToLocal(assetMap)
        });

        // Requests a reload of only the mapped asset, through a one-element id list.
        dispatcher.Dispatch(new LoadAssetsActionRequest()
        {
            AssetIds = [action.AssetId]
        });
    }
    
    /// <summary>
    /// Dispatches the failure action whether or not the error code was already handled, so the
    /// failure reducer always sets LoadingValue back to Loaded.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, CreateAssetMapActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new CreateAssetMapActionRequestFailed());

        return ValueTask.CompletedTask;
    }
}
