/*
 * Turns a delete-account request into a server call that starts a deletion operation, then
 * dispatches either the started action carrying the operation id or a failure action. Fluxor calls
 * the explicit IEffect.HandleAsync, which runs HandleRequestAsync and converts transport failures
 * into ApiException. The shared error handler then gets the first try at the error, and OnError
 * runs afterwards.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.DeleteAccount;

public class DeleteAccountEffect : IApiEffect<DeleteAccountActionRequest>, IEffect
{
    private readonly IIndividualProvider _individualProvider;
    private readonly TransactionsServiceClient _client;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public DeleteAccountEffect(
        IIndividualProvider individualProvider,
        TransactionsServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(DeleteAccountActionRequest action, IDispatcher dispatcher)
    {
        // The individual id is resolved first because the server call is scoped to that
        // individual.
        var individualId = await _individualProvider.GetIndividualId();
        var operation = await _client.StartDeleteAccountOperationAsync(individualId, action.Id);

        dispatcher.Dispatch(new DeleteAccountAction { Id = action.Id, OperationId = operation.OperationId });
    }

    /// <summary>
    /// Dispatches the failure action whether or not the error handler dealt with the error, so the
    /// failure reducer can set the account back to Loaded.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, DeleteAccountActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new DeleteAccountRequestFailedAction { Id = action.Id });
        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action)
    {
        return action is DeleteAccountActionRequest;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        ApiException error;
        try
        {
            await HandleRequestAsync((DeleteAccountActionRequest)action, dispatcher);
            return;
        }
        catch (ApiException apiException)
        {
            error = apiException;
        }
        catch (TaskCanceledException canceledException)
        {
            // A cancellation caused by a timeout maps to 408, and any other cancellation maps to
            // 499. Exception types not caught here propagate out of the effect.
            var statusCode = canceledException.InnerException is TimeoutException ? 408 : 499;
            error = new ApiException(canceledException.Message, statusCode, canceledException);
        }
        catch (HttpRequestException httpException)
        {
            // Network-level failures become status 500.
            error = new ApiException(httpException.Message, 500, httpException);
        }

        var handled = await _apiRequestErrorHandler.TryHandleError(error, false);
        await OnError(error, handled, (DeleteAccountActionRequest)action, dispatcher);
    }
}
