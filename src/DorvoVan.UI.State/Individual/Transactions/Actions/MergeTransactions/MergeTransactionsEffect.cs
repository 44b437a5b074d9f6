/*
 * Sends merge requests to the transactions service and reports the outcome both as store actions
 * and through the request's TaskCompletionSource. The Fluxor entry point HandleAsync wraps
 * HandleRequestAsync and turns caught timeouts, cancellations and HTTP failures into an
 * ApiException with a status code. That exception goes to the shared error handler, and then
 * OnError dispatches the failure action and completes the result with false. On success,
 * MergeTransactionsAction is dispatched first, and then the result is completed with true.
 */
using System.Net.Http;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.MergeTransactions;

public class MergeTransactionsEffect : IApiEffect<MergeTransactionsActionRequest>, IEffect
{
    private readonly IIndividualProvider _individualProvider;
    private readonly TransactionsServiceClient _client;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public MergeTransactionsEffect(
        IIndividualProvider individualProvider,
        TransactionsServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(MergeTransactionsActionRequest action, IDispatcher dispatcher)
    {
        // The immutable id set is copied into a list, and the classification is sent only by its
        // Value.
        var command = new MergeTransactionsCommand
        {
            TransactionsIds = action.TransactionIds.ToList(),
            Classification = new ClassificationReference
            {
                Identifier = action.Classification.Value
            }
        };

        var individualId = await _individualProvider.GetIndividualId();

        await _client.MergeTransactionsAsync(individualId, command);

        dispatcher.Dispatch(new MergeTransactionsAction());

        // TrySetResult leaves an already completed source as it is instead of throwing.
        action.Result.TrySetResult(new ActionResult(true, "Transactions have been merged."));
    }

    public ValueTask OnError(
        ApiException ex,
        bool wasErrorCodeHandled,
        MergeTransactionsActionRequest action,
        IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new MergeTransactionsActionRequestFailed());
        action.Result.TrySetResult(new ActionResult(false, "Unable to merge transactions."));
        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Only merge requests reach HandleAsync, so the cast there holds.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action)
    {
        return action is MergeTransactionsActionRequest;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (MergeTransactionsActionRequest)action;
        ApiException apiException;

        try
        {
            await HandleRequestAsync(request, dispatcher);
            return;
        }
        catch (ApiException ex)
        {
            apiException = ex;
        }
        catch (TaskCanceledException ex)
        {
            // A cancellation caused by a timeout maps to 408, and any other cancellation maps to
            // 499.
            var statusCode = ex.InnerException is TimeoutException ? 408 : 499;
            apiException = new ApiException(ex.Message, statusCode, ex);
        }
        catch (HttpRequestException ex)
        {
            apiException = new ApiException(ex.Message, 500, ex);
        }

        // The handler's result is passed on, but OnError dispatches the failure and completes the
        // result in both cases; exception types not caught above propagate without reaching
        // OnError.
        var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
        await OnError(apiException, wasErrorCodeHandled, request, dispatcher);
    }
}
