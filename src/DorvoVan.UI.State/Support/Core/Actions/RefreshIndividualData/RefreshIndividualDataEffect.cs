/*
 * When a RefreshIndividualDataRequest is dispatched, this effect asks the report and transactions
 * services to sync their projections for the current individual. It reports the outcome through
 * the request's TaskCompletionSource and also by dispatching a succeeded or failed action. The
 * individual id is resolved first, and then both sync calls run at the same time and are awaited
 * together. API, cancellation and HTTP failures become ApiException, go to the shared error
 * handler and complete the result with false. Any other exception faults the result and is
 * rethrown.
 */
using System.Net.Http;

using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;

using Fluxor;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.RefreshIndividualData;

public class RefreshIndividualDataEffect : IApiEffect<RefreshIndividualDataRequest>, IEffect
{
    private readonly ReportServiceClient _reportServiceClient;
    private readonly TransactionsServiceClient _transactionsServiceClient;
    private readonly IIndividualProvider _individualProvider;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public RefreshIndividualDataEffect(
        ReportServiceClient reportServiceClient,
        TransactionsServiceClient transactionsServiceClient,
        IIndividualProvider individualProvider,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _reportServiceClient = reportServiceClient;
        _transactionsServiceClient = transactionsServiceClient;
        _individualProvider = individualProvider;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(RefreshIndividualDataRequest action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();

        // Both tasks start before either is awaited, so the two syncs overlap; awaiting
        // Task.WhenAll throws if either one fails, even if the other succeeded.
        var reportUpdates = _reportServiceClient.SyncProjectionsAsync(individualId);
        var transactionUpdates = _transactionsServiceClient.SyncProjectionsAsync(individualId);

        await Task.WhenAll(reportUpdates, transactionUpdates);

        // TrySetResult does not throw if the result was already completed; a caller awaiting
        // Result.Task receives true.
        action.Result.TrySetResult(true);

        dispatcher.Dispatch(new RefreshIndividualDataRequestSucceeded());
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, RefreshIndividualDataRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new RefreshIndividualDataRequestFailed());

        // Completes the caller's task with false rather than an exception, so awaiting code sees
        // the failure as a value.
        action.Result.TrySetResult(false);

        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action) => action is RefreshIndividualDataRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (RefreshIndividualDataRequest)action;

        try
        {
            await HandleRequestAsync(request, dispatcher);
        }
        catch (ApiException ex)
        {
            await ReportErrorAsync(ex, request, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A timeout cancellation maps to 408, and any other cancellation maps to 499.
            var statusCode = ex.InnerException is TimeoutException ? 408 : 499;
            await ReportErrorAsync(new ApiException(ex.Message, statusCode, ex), request, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            await ReportErrorAsync(new ApiException(ex.Message, 500, ex), request, dispatcher);
        }
        catch (Exception ex)
        {
            // An unexpected exception faults the caller's task and then propagates to Fluxor; the
            // null-conditional skips this step if Result was set to null.
            request.Result?.TrySetException(ex);
            throw;
        }
    }

    private async Task ReportErrorAsync(ApiException ex, RefreshIndividualDataRequest action, IDispatcher dispatcher)
    {
        var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
        await OnError(ex, wasErrorCodeHandled, action, dispatcher);
    }
}
