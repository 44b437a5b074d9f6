/*
 * Deletes an asset map. It resolves the current individual, asks the transactions service to
 * delete the shared symbol with the requested Id, and then dispatches the success action that the
 * reducer uses to drop the entry. Fluxor calls ShouldReactToAction and HandleAsync. HandleAsync
 * wraps HandleRequestAsync, turns failures into ApiException, passes the error to the shared
 * handler, and then calls the interface's OnError.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.DeleteAssetMap;

public class DeleteAssetMapEffect(
    IIndividualProvider individualProvider,
    TransactionsServiceClient txsClient,
    IApiRequestErrorHandler apiRequestErrorHandler
) : IApiEffect<DeleteAssetMapActionRequest>
{
    private readonly IIndividualProvider _individualProvider = individualProvider;
    private readonly TransactionsServiceClient _txsClient = txsClient;
    private IApiRequestErrorHandler _apiRequestErrorHandler = apiRequestErrorHandler;

    public async Task HandleRequestAsync(DeleteAssetMapActionRequest action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();

        // If this call throws, the success dispatch below is skipped and state keeps the asset
        // map.
        await _txsClient.DeleteSharedSymbolAsync(individualId, action.Id);

        dispatcher.Dispatch(new DeleteAssetMapAction { Id = action.Id });
    }

    bool IEffect.ShouldReactToAction(object action) => action is DeleteAssetMapActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (DeleteAssetMapActionRequest)action;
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
            // A cancellation whose inner exception is a TimeoutException becomes 408, and any
            // other cancellation becomes 499.
            error = new ApiException(ex.Message, ex.InnerException is TimeoutException ? 408 : 499, ex);
        }
        catch (HttpRequestException ex)
        {
            error = new ApiException(ex.Message, 500, ex);
        }

        var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(error, false);
        // The cast reaches the interface's OnError, since this class declares none.
        await ((IApiEffect<DeleteAssetMapActionRequest>)this).OnError(error, wasErrorCodeHandled, request, dispatcher);
    }
}
