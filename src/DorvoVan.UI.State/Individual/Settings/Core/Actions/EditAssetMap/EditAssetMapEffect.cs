/*
 * Saves edits to an asset map. It builds an update command, resolves the current individual and
 * sends the command to the transactions service, then dispatches the success action with an
 * AssetMap rebuilt from the request's own values. The request reducer has already set Loading, and
 * either the success or the failed action sets Loaded again. HandleAsync maps cancellations to 408
 * or 499 and HTTP failures to 500 as ApiException, hands the error to the shared handler, then
 * calls OnError.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using SettingsFilter = DorvoVan.UI.State.Features.Individual.Settings.Core.Models.SettingsFilter;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.EditAssetMap;

public class EditAssetMapEffect(
    IIndividualProvider individualProvider,
    TransactionsServiceClient txsClient,
    IAdapter<SettingsFilter, DorvoVan.UI.API.Clients.TransactionsService.SettingsFilter> settingsFilterAdapter,
    IApiRequestErrorHandler apiRequestErrorHandler
) : IApiEffect<EditAssetMapActionRequest>
{
    private readonly IIndividualProvider _individualProvider = individualProvider;
    private readonly TransactionsServiceClient _txsClient = txsClient;
    private readonly IAdapter<SettingsFilter, DorvoVan.UI.API.Clients.TransactionsService.SettingsFilter> _settingsFilterAdapter = settingsFilterAdapter;
    private IApiRequestErrorHandler _apiRequestErrorHandler = apiRequestErrorHandler;


    public async Task HandleRequestAsync(EditAssetMapActionRequest action, IDispatcher dispatcher)
    {
        var command = new UpdateSharedSymbolSettingsCommand
        {
            AssetId = action.AssetId,
            TickerSymbol = action.TickerSymbol,
            SettingsFilter = _settingsFilterAdapter.ToRemote(action.SettingsFilter)
        };

        var individualId = await _individualProvider.GetIndividualId();

        await _txsClient.EditSharedSymbolsAsync(individualId, action.Id, command);

        // The stored AssetMap is built from the request values, not from a server response, so
        // state mirrors exactly what was sent.
        dispatcher.Dispatch(new EditAssetMapAction
        {
            AssetMap = new AssetMap 
            { 
                Id  =action.Id,
                AssetId = action.AssetId, 
                TickerSymbol = action.TickerSymbol,
                SettingsFilter = action.SettingsFilter
            }
        });
    }

    /// <summary>
    /// Every failure dispatches the failed action, so the Loading value set by the request reducer
    /// returns to Loaded instead of staying pending.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, EditAssetMapActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new EditAssetMapActionRequestFailed());
        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action) => action is EditAssetMapActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (EditAssetMapActionRequest)action;
        ApiException error;

        try
        {
            await HandleRequestAsync(request, dispatcher);
            return;
        }
        catch (ApiException ex)
        {
            error = ex;
        }
        catch (TaskCanceledException ex)
        {
            // For example, a cancellation caused by a timeout gives 408, and any other
            // cancellation gives 499.
            error = new ApiException(ex.Message, ex.InnerException is TimeoutException ? 408 : 499, ex);
        }
        catch (HttpRequestException ex)
        {
            error = new ApiException(ex.Message, 500, ex);
        }

        var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(error, false);
        await ((IApiEffect<EditAssetMapActionRequest>)this).OnError(error, wasErrorCodeHandled, request, dispatcher);
    }
}
