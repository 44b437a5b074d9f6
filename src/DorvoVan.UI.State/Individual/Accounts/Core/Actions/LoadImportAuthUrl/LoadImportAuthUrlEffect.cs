/*
 * Gets an OAuth import URL for one account and dispatches it back as a LoadImportAuthUrlAction.
 * Fluxor calls ShouldReactToAction, then HandleAsync, which runs HandleRequestAsync. HandleAsync
 * turns transport failures into ApiException status codes and passes them to HandleErrorAsync.
 * That method first asks the shared error handler to deal with the error. It then calls the
 * interface's OnError with the result.
 */
using System.Net.Http;
using Fluxor;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.ApiImporterService;
using DorvoVan.UI.API.Clients.Exceptions;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.LoadImportAuthUrl;

public class LoadImportAuthUrlEffect(
    IIndividualProvider individualProvider,
    ApiImporterServiceClient client,
    IApiRequestErrorHandler apiRequestErrorHandler
) : IApiEffect<LoadImportAuthUrlRequestAction>, IEffect
{
    private IApiRequestErrorHandler _apiRequestErrorHandler = apiRequestErrorHandler;

    public async Task HandleRequestAsync(LoadImportAuthUrlRequestAction action, IDispatcher dispatcher)
    {
        // A missing AccountId ends the run without a call or dispatch;
        // LoadImportAuthUrlRequestReducer also leaves the state unchanged for that case.
        if (!action.AccountId.HasValue)
            return;
        
        // The individual comes from the provider, not the action, so the action needs only the
        // account and start date.
        var individualId = await individualProvider.GetIndividualId();
        var response = await client.GetOAuthUriAsync(individualId, action.AccountId.Value, action.ImportStartDate);

        dispatcher.Dispatch(
            new LoadImportAuthUrlAction
            {
                AccountId = action.AccountId,
                Url = response.AbsoluteUri
            }
        );
    }

    /// <summary>
    /// Explicit implementation, so Fluxor sees it while the class's public surface stays the typed
    /// handler.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action)
    {
        return action is LoadImportAuthUrlRequestAction;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((LoadImportAuthUrlRequestAction)action, dispatcher);
        }
        catch (ApiException exception)
        {
            await HandleErrorAsync(exception, action, dispatcher);
        }
        catch (TaskCanceledException exception)
        {
            // An inner TimeoutException marks a timeout (408); any other cancellation maps to 499.
            var statusCode = exception.InnerException is TimeoutException ? 408 : 499;
            await HandleErrorAsync(new ApiException(exception.Message, statusCode, exception), action, dispatcher);
        }
        catch (HttpRequestException exception)
        {
            // Network-level failures have no HTTP status of their own, so they are reported as
            // 500.
            await HandleErrorAsync(new ApiException(exception.Message, 500, exception), action, dispatcher);
        }
    }

    private async Task HandleErrorAsync(ApiException exception, object action, IDispatcher dispatcher)
    {
        // The handled flag is passed to OnError so it can tell whether the shared handler already
        // dealt with the error.
        var handled = await _apiRequestErrorHandler.TryHandleError(exception, false);
        await ((IApiEffect<LoadImportAuthUrlRequestAction>)this).OnError(
            exception,
            handled,
            (LoadImportAuthUrlRequestAction)action,
            dispatcher
        );
    }
}
