/*
 * Reacts to LoadSettingsActionRequest by fetching the individual's shared symbol settings, turning
 * each into an AssetMap and dispatching them as LoadSettingsAction. After a successful fetch it
 * also requests the referenced assets and the reallocation setting. On an API, cancellation or
 * HTTP failure it converts the exception to an ApiException, passes it to the error handler and
 * dispatches LoadSettingsActionRequestFailed. Fluxor calls ShouldReactToAction and then
 * HandleAsync, which wraps HandleRequestAsync.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Assets.Actions.LoadAssets;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.GetReallocationSetting;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using DorvoVan.UI.State.Infrastructure.Effects;

using Fluxor;

using Microsoft.Extensions.Logging;

using System.Collections.Immutable;
using System.Net.Http;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.LoadSettings;

public class LoadSettingsEffect : IApiEffect<LoadSettingsActionRequest>, IEffect
{
    private readonly IIndividualProvider _individualProvider;
    private readonly IAdapter<AssetMap, SharedSymbolSetting> _assetMapAdapter;
    private readonly ILogger<LoadSettingsEffect> _logger;
    private readonly TransactionsServiceClient _txsClient;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    /// <summary>
    /// Runs only the success path; API, cancellation and HTTP exceptions it throws are translated
    /// in HandleAsync.
    /// </summary>
    public async Task HandleRequestAsync(LoadSettingsActionRequest action, IDispatcher dispatcher)
    {
        _logger.LogInformation("Begin fetching individual settings.");
        // The id comes from the individual provider; the action's IndividualId is not read here.
        var individualId = await _individualProvider.GetIndividualId();
        var settings = (await _txsClient.GetSharedSymbolsAsync(individualId))
            .Select(o => _assetMapAdapter.ToLocal(o))
            .ToList();

        _logger.LogInformation("Individual fetched. Begin dispatching 'LoadSettingsAction'.");
        // Keys each entry by AssetMap.Id. Two settings with the same Id make ToImmutableDictionary
        // throw ArgumentException, which HandleAsync does not catch, so no failure action follows.
        dispatcher.Dispatch(new LoadSettingsAction { AssetMapDictionary = ImmutableDictionary.ToImmutableDictionary(settings, x => x.Id, y => y) });
        _logger.LogInformation("Finished dispatching 'LoadSettingsAction'.");

        // With no settings there are no asset ids, so the asset load is skipped. The hash set
        // drops duplicate AssetIds.
        if (settings.Any())
        {
            dispatcher.Dispatch(new LoadAssetsActionRequest { AssetIds = settings.Select(s => s.AssetId).ToImmutableHashSet() });
        }

        // Dispatched on every successful fetch, even when the settings list is empty.
        dispatcher.Dispatch(new GetReallocationSettingRequest());
    }

    /// <summary>
    /// Ignores the exception and the handled flag. The failure action lets
    /// LoadSettingsRequestFailedReducer end the loading state.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadSettingsActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new LoadSettingsActionRequestFailed());
        return ValueTask.CompletedTask;
    }

    public LoadSettingsEffect(IIndividualProvider individualProvider, IAdapter<AssetMap, SharedSymbolSetting> assetMapAdapter, ILogger<LoadSettingsEffect> logger, TransactionsServiceClient txsClient, IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _assetMapAdapter = assetMapAdapter;
        _logger = logger;
        _txsClient = txsClient;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    bool IEffect.ShouldReactToAction(object action)
    {
        return action is LoadSettingsActionRequest;
    }

    /// <summary>
    /// Maps failures to status codes before handling them. A cancellation whose inner exception is
    /// a TimeoutException becomes 408, any other cancellation becomes 499, and an
    /// HttpRequestException becomes 500, while an ApiException keeps its own code. Each one is
    /// passed to TryHandleError with false and then to OnError. Other exception types propagate.
    /// </summary>
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        ApiException ex;
        try
        {
            await HandleRequestAsync((LoadSettingsActionRequest)action, dispatcher);
        }
        catch (ApiException apiException)
        {
            ex = apiException;
            var handled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, handled, (LoadSettingsActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException canceledException)
        {
            var isTimeout = canceledException.InnerException is TimeoutException;
            ex = new ApiException(canceledException.Message, isTimeout ? 408 : 499, canceledException);
            var handled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, handled, (LoadSettingsActionRequest)action, dispatcher);
        }
        catch (HttpRequestException requestException)
        {
            ex = new ApiException(requestException.Message, 500, requestException);
            var handled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, handled, (LoadSettingsActionRequest)action, dispatcher);
        }
    }
}
