/*
 * Loads an account's import history. It resolves the current individual, fetches import details
 * for the account and import method, converts each one through the adapter into a local
 * ImportHistory, and dispatches LoadImportHistoryAction. The optional Result completion source
 * tells an awaiting caller whether any details came back. API errors, cancellations and HTTP
 * failures become an ApiException, which goes to the error handler and then to OnError. Any other
 * exception faults Result and is rethrown to Fluxor.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportHistory;

public class LoadImportHistoryEffect : IApiEffect<LoadImportHistoryRequestAction>, IEffect
{
    private readonly IIndividualProvider _individualProvider;
    private readonly IAdapter<ImportHistory, ImportDetail> _adapter;
    private readonly TransactionsServiceClient _client;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public LoadImportHistoryEffect(
        IIndividualProvider individualProvider,
        IAdapter<ImportHistory, ImportDetail> adapter,
        TransactionsServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _adapter = adapter;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(
        LoadImportHistoryRequestAction action,
        IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();

        var importDetails
            = await _client.GetImportDetailsAsync(individualId, action.AccountId, action.ImportMethod);

        // hasAny is computed before the null check. A null response and an empty list both give
        // false, while a list of three details gives true.
        var hasAny = importDetails is { Count: > 0 };
        // A null response dispatches nothing, so the account keeps the LoadingValue that
        // LoadImportHistoryRequestReducer set. An empty list still dispatches, so the reducer
        // stores an empty set marked Loaded.
        if (importDetails != null)
            dispatcher.Dispatch(new LoadImportHistoryAction
            {
                AccountId = action.AccountId,
                ImportHistory
                    = importDetails.Select(i => _adapter.ToLocal(i)).ToImmutableSortedSet()
            });

        // Result is completed after the dispatch call. The null-conditional lets requests that
        // nobody awaits leave Result unset.
        action.Result?.SetResult(hasAny);
    }

    public ValueTask OnError(
        ApiException ex,
        bool wasErrorCodeHandled,
        LoadImportHistoryRequestAction action,
        IDispatcher dispatcher)
    {
        // Any API failure ends the account's loading state and reports false to the awaiting
        // caller.
        dispatcher.Dispatch(new LoadImportHistoryRequestFailedAction { AccountId = action.AccountId });
        action.Result?.SetResult(false);
        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action)
        => action is LoadImportHistoryRequestAction;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var requestAction = (LoadImportHistoryRequestAction)action;
        try
        {
            await HandleRequestAsync(requestAction, dispatcher);
        }
        catch (ApiException apiException)
        {
            var handled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, handled, requestAction, dispatcher);
        }
        catch (TaskCanceledException canceledException)
        {
            // A cancellation whose inner exception is a TimeoutException maps to 408. Any other
            // cancellation maps to 499.
            var statusCode = canceledException.InnerException is TimeoutException ? 408 : 499;
            var apiException = new ApiException(canceledException.Message, statusCode, canceledException);
            var handled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, handled, requestAction, dispatcher);
        }
        catch (HttpRequestException httpException)
        {
            // A transport failure without an HTTP response is reported as status 500.
            var apiException = new ApiException(httpException.Message, 500, httpException);
            var handled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, handled, requestAction, dispatcher);
        }
        catch (Exception exception)
        {
            // TrySetException releases an awaiting caller with the fault and does not throw if
            // Result is already completed. The bare throw keeps the original stack trace.
            requestAction.Result?.TrySetException(exception);
            throw;
        }
    }
}
