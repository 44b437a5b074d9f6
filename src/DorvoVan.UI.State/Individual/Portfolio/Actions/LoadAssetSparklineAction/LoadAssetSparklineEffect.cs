/*
 * Fetches an asset's sparkline in the user's fiat currency, decodes the returned stream as UTF-8
 * text and dispatches it as LoadAssetSparklineAction. The effect reacts to
 * LoadAssetSparklineRequest. HandleAsync wraps HandleRequestAsync so that API, cancellation and
 * HTTP failures of the fetch become an ApiException, go to the shared error handler and are
 * reported through OnError. Failures while reading or decoding the body are caught inside
 * HandleRequestAsync instead, logged, and reported the same way with
 * LoadAssetSparklineRequestFailed for the asset id.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.HistoricalService;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using Microsoft.Extensions.Logging;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetSparklineAction;

public class LoadAssetSparklineEffect : IApiEffect<LoadAssetSparklineRequest>
{
    private readonly HistoricalServiceClient _historicalServiceClient;
    private readonly IState<IndividualState> _individualState;
    private readonly ILogger<LoadAssetSparklineEffect> _logger;

    public async Task HandleRequestAsync(LoadAssetSparklineRequest action, IDispatcher dispatcher)
    {
        // The two trailing arguments are passed as null. This call sits outside the inner try, so
        // its exceptions reach the catch blocks in HandleAsync.
        var fileResponse = await _historicalServiceClient.GetSparklineAsync(
            action.AssetId,
            (SupportedFiat)_individualState.Value.FiatCurrency.Value,
            null,
            null
        );

        try
        {
            await using var ms = new MemoryStream();
            await fileResponse.Stream.CopyToAsync(ms);
            ms.Seek(0, SeekOrigin.Begin);

            var response = System.Text.Encoding.UTF8.GetString(
                GetStreamBuffer(ms)
            );

            dispatcher.Dispatch(
                new LoadAssetSparklineAction(action.AssetId, response)
            );
        }
        catch (Exception e)
        {
            // Any exception from copying or decoding ends here rather than in HandleAsync, so the
            // error handler is not consulted for it.
            _logger.LogError(e, nameof(LoadAssetSparklineEffect));
            dispatcher.Dispatch(new LoadAssetSparklineRequestFailed(action.AssetId));
        }
    }

    /// <summary>
    /// GetBuffer returns the whole backing array, which can be longer than the data written, so the
    /// span is cut to Length. For example, a 1,500-byte body in a 2,048-byte buffer decodes only
    /// the first 1,500 bytes.
    /// </summary>
    private static ReadOnlySpan<byte> GetStreamBuffer(MemoryStream mem) => mem.GetBuffer().AsSpan()[..((int)mem.Length)];

    public LoadAssetSparklineEffect(
        HistoricalServiceClient historicalServiceClient,
        IState<IndividualState> individualState,
        ILogger<LoadAssetSparklineEffect> logger,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _historicalServiceClient = historicalServiceClient;
        _individualState = individualState;
        _logger = logger;

        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    private IApiRequestErrorHandler _apiRequestErrorHandler;

    bool IEffect.ShouldReactToAction(object action) => action is LoadAssetSparklineRequest _;

    async Task IEffect.HandleAsync(
        object action,
        IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((LoadAssetSparklineRequest)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasErrorCodeHandled, (LoadAssetSparklineRequest)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // Cancellation caused by a TimeoutException maps to 408, and any other cancellation
            // maps to 499.
            var isTimedOut = ex.InnerException is TimeoutException;
            var apiException = new ApiException(
                message: ex.Message,
                isTimedOut ? 408 : 499,
                ex);

            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);

            await OnError(apiException, wasErrorCodeHandled, (LoadAssetSparklineRequest)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            var apiException = new ApiException(ex.Message, 500, ex);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, wasErrorCodeHandled, (LoadAssetSparklineRequest)action, dispatcher);
        }
    }


    /// <summary>
    /// Reports failure for the requested asset regardless of wasErrorCodeHandled.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadAssetSparklineRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new LoadAssetSparklineRequestFailed(action.AssetId));
        return ValueTask.CompletedTask;
    }
}
