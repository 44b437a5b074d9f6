/*
 * Fetches the minimum source asset balance for one asset from the transactions service when a
 * request action arrives, then dispatches either the loaded value or a failure action. Fluxor
 * calls the explicit IEffect members: ShouldReactToAction filters on the request type, and
 * HandleAsync runs HandleRequestAsync, turning client, cancellation and HTTP exceptions into one
 * ApiException. That exception goes first to the shared error handler, then OnError dispatches the
 * failure so the reducers can move the asset's entry out of Loading.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMinSourceAssetBalance;

public class LoadMinSourceAssetBalanceEffect : IApiEffect<LoadMinSourceAssetBalanceRequestAction>, IEffect
{
    private readonly IIndividualProvider _individualProvider;
    private readonly TransactionsServiceClient _client;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public LoadMinSourceAssetBalanceEffect(
        IIndividualProvider individualProvider,
        TransactionsServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(LoadMinSourceAssetBalanceRequestAction action, IDispatcher dispatcher)
    {
        // The service call needs both the current individual's id and the asset id carried by the
        // action.
        var individualId = await _individualProvider.GetIndividualId();
        var response = await _client.GetMinSourceAssetBalanceAsync(individualId, action.AssetId);

        dispatcher.Dispatch(
            new LoadMinSourceAssetBalanceAction(
                MinSourceAssetBalance: response.MinValue.ToDouble(),
                AssetId: action.AssetId
            )
        );
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadMinSourceAssetBalanceRequestAction action, IDispatcher dispatcher)
    {
        // The failure action is dispatched whether or not the error handler handled the code, so
        // the asset's entry always leaves Loading on these errors.
        dispatcher.Dispatch(new LoadMinSourceAssetBalanceRequestFailed(action.AssetId));
        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action)
    {
        return action is LoadMinSourceAssetBalanceRequestAction;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var requestAction = (LoadMinSourceAssetBalanceRequestAction)action;
        ApiException apiException;
        // Only the three exception types below are converted; any other exception escapes
        // HandleAsync and no failure action is dispatched here.
        try
        {
            await HandleRequestAsync(requestAction, dispatcher);
            return;
        }
        catch (ApiException ex)
        {
            apiException = ex;
        }
        catch (TaskCanceledException ex)
        {
            // A cancellation whose inner exception is a TimeoutException becomes status 408, and
            // any other cancellation becomes 499.
            var statusCode = ex.InnerException is TimeoutException ? 408 : 499;
            apiException = new ApiException(ex.Message, statusCode, ex);
        }
        catch (HttpRequestException ex)
        {
            // Transport failures without an API response are reported as status 500.
            apiException = new ApiException(ex.Message, 500, ex);
        }

        // The handler's result is passed on to OnError, which here ignores it.
        var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
        await OnError(apiException, wasErrorCodeHandled, requestAction, dispatcher);
    }
}
