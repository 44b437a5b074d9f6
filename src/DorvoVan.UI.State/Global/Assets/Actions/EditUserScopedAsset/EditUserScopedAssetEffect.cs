/*
 * Sends an edit to an existing user-scoped asset through the asset-service client, using the
 * current individual's id and the request's asset id. On success it dispatches
 * EditUserScopedAssetAction with a silent asset reload and completes Result with true.
 * ApiException, cancellation and HttpRequestException failures are converted to an ApiException.
 * That exception goes to the shared error handler and then to OnError, which dispatches the failed
 * action and completes Result with false. Other exception types propagate out of HandleAsync.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.AssetService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.State.Extensions;
using DorvoVan.UI.State.Features.Global.Assets.Actions.LoadUserScopedAssets;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

// ReSharper disable once CheckNamespace
namespace DorvoVan.UI.State.Features.Global.Assets.Actions.EditUserScopedAsset;

using Blockchain = DorvoVan.UI.API.Clients.AssetService.Blockchain;

public class EditUserScopedAssetEffect : IApiEffect<EditUserScopedAssetActionRequest>
{
    private readonly AssetServiceClient _client;
    private readonly IIndividualProvider _individualProvider;
    
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    /// <summary>
    /// The follow-up actions and Result are set only when the id lookup and the client call both
    /// succeed; otherwise HandleAsync handles the exception.
    /// </summary>
    public async Task HandleRequestAsync(EditUserScopedAssetActionRequest action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();
        var httpRequest = new EditUserScopedAssetCommand
        {
            TickerSymbol = action.TickerSymbol,
            BlockchainAddress = action.BlockchainAddress,
            BlockchainId = action.BlockchainId == null 
                ? null 
                : (Blockchain)action.BlockchainId,
            DisplayName = action.DisplayName,
            IsNft = action.IsNft,
            TokenId = action.TokenId,
            LogoUrl = action.LogoUrl,
        };
        // action.Id picks the asset to change, and the command also carries LogoUrl.
        await _client.EditUserScopedAssetAsync(individualId, action.Id, httpRequest);
        dispatcher.BulkDispatch(
            new EditUserScopedAssetAction(),
            new LoadUserScopedAssetsActionRequest
            {
                Silent = true
            }
        );
        // TrySetResult does not throw if Result was completed earlier.
        action.Result.TrySetResult(true);
    }

    public ValueTask OnError(
        ApiException ex, 
        bool wasErrorCodeHandled,
        EditUserScopedAssetActionRequest action, 
        IDispatcher dispatcher
        )
    {
        dispatcher.Dispatch(
            new EditUserScopedAssetActionRequestFailed()
        );
        // Callers learn of failure through a false result, not an exception.
        action.Result.TrySetResult(false);
        return ValueTask.CompletedTask;
    }

    public EditUserScopedAssetEffect(
        AssetServiceClient client, 
        IIndividualProvider individualProvider,
        IApiRequestErrorHandler apiRequestErrorHandler
        )
    {
        _client = client;
        _individualProvider = individualProvider;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    bool IEffect.ShouldReactToAction(object action)
    {
        // The type check here is what keeps the casts in HandleAsync valid.
        return action is EditUserScopedAssetActionRequest;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync(
                (EditUserScopedAssetActionRequest)action, 
                dispatcher
            );
        }
        catch (ApiException ex)
        {
            var wasErrorHandled = await _apiRequestErrorHandler.TryHandleError(ex);
            await OnError(
                ex, 
                wasErrorHandled,
                (EditUserScopedAssetActionRequest)action, 
                dispatcher
            );
        }
        catch (TaskCanceledException ex)
        {
            // An inner TimeoutException marks a timeout and maps to 408; other cancellations map
            // to 499.
            var timedOut = ex.InnerException is TimeoutException;
            var apiException = new ApiException(
                ex.Message, 
                timedOut 
                    ? 408 
                    : 499, 
                ex
            );
            var wasErrorHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await OnError(
                apiException, 
                wasErrorHandled,
                (EditUserScopedAssetActionRequest)action, 
                dispatcher
            );
        }
        catch (HttpRequestException ex)
        {
            // Every HttpRequestException is reported as 500.
            var apiException = new ApiException(
                ex.Message,
                500,
                ex
            );
            var wasErrorHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await OnError(
                apiException, 
                wasErrorHandled,
                (EditUserScopedAssetActionRequest)action, 
                dispatcher
            );
        }
    }
}
