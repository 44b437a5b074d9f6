/*
 * Sends a bulk ignore or include update for the current individual, built from ClassifyState's
 * selection and the request's filters. With select-all off, the command carries the selected ids;
 * with it on, it carries a filter query that also holds the excluded ids. After the call, it
 * dispatches follow-up actions and completes the request's Result with a message. HandleAsync
 * wraps HandleRequestAsync and turns API, cancellation and HTTP failures into an ApiException,
 * which goes to the shared error handler and then to OnError.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Classify.Actions.SaveSelectedTransactions;
using DorvoVan.UI.State.Features.Individual.Classify.Store;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Transactions.Extensions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Models;
using Fluxor;
using System.Collections.Immutable;
using System.Net.Http;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.BulkUpdateTransactionIgnored;

public class BulkUpdateTransactionIgnoredEffect : IApiEffect<BulkUpdateTransactionIgnoredActionRequest>
{
    private readonly IIndividualProvider _individualProvider;
    private readonly IState<ClassifyState> _classifyState;
    private readonly TransactionsServiceClient _client;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public async Task HandleRequestAsync(BulkUpdateTransactionIgnoredActionRequest action, IDispatcher dispatcher)
    {
        // The excluded ids are read from state now and copied into an immutable list, so later
        // state changes do not alter this query.
        var command = new BulkUpdateTransactionIgnoredFilterQuery
        {
            TransactionIdsToExclude = _classifyState.Value.ExcludedTransactionIds.ToImmutableList()
        };

        action.UpdateTransactionFiltersQuery(command);

        BulkUpdateTransactionIgnoredCommand commandWithIds;

        // Example: with ids 1 and 2 selected and select-all off, only those two ids are sent and
        // the filter query is not sent.
        if (!_classifyState.Value.SelectAllToggled)
        {
            var transactionIdsToIgnore = _classifyState.Value.SelectedTransactionIds;

            commandWithIds = new BulkUpdateTransactionIgnoredCommand
            {
                Ignored = action.Ignored,
                TransactionIds = transactionIdsToIgnore.ToImmutableHashSet(),
            };
        }
        else
        {
            commandWithIds = new BulkUpdateTransactionIgnoredCommand
            {
                Ignored = action.Ignored,
                TransactionsFilterQuery = command,
            };
        }

        // An ApiException, TaskCanceledException or HttpRequestException from the id lookup or the
        // client call skips the success dispatches and lands in HandleAsync's catch blocks.
        var individualId = await _individualProvider.GetIndividualId();

        await _client.BulkUpdateTransactionIgnoredAsync(individualId, commandWithIds);

        // These run only after the call returns; the second one's reducer sets the loading value
        // to Loaded.
        dispatcher.Dispatch(new SaveSelectedTransactionsAction());
        dispatcher.Dispatch(new BulkUpdateTransactionIgnoredAction());

        string removedTransactionsMessage = " Use the filters to view ignored transactions.";
        // Example: Ignored true with IgnoredFilterStatus true yields the ignore message plus the
        // filters hint; Ignored false uses includedSuccessMessage whatever IgnoredFilterStatus is.
        var message = $"Transactions will no longer affect your tax report." + (action.IgnoredFilterStatus ? removedTransactionsMessage : "");
        var includedSuccessMessage = $"Transactions are now included in your report calculations.";

        // TrySetResult does not throw if Result was already completed.
        action.Result.TrySetResult(new ActionResult(true, action.Ignored ? message : includedSuccessMessage));
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, BulkUpdateTransactionIgnoredActionRequest action, IDispatcher dispatcher)
    {
        // The failure action's reducer sets the loading value to Loaded; the message reads "Unable
        // to ignore transactions." when Ignored is true.
        dispatcher.Dispatch(new BulkUpdateTransactionIgnoredActionRequestFailed());

        action.Result.TrySetResult(new ActionResult(false, $"Unable to {(action.Ignored ? "ignore" : "include")} transactions."));

        return ValueTask.CompletedTask;
    }

    public BulkUpdateTransactionIgnoredEffect(
        IIndividualProvider individualProvider,
        IState<ClassifyState> classifyState,
        TransactionsServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler
        )
    {
        _individualProvider = individualProvider;
        _classifyState = classifyState;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    /// <summary>
    /// Only the request action type starts this effect.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action) =>
        action is BulkUpdateTransactionIgnoredActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        ApiException ex;

        try
        {
            // The casts rely on ShouldReactToAction having admitted only the request type.
            await HandleRequestAsync((BulkUpdateTransactionIgnoredActionRequest)action, dispatcher);
        }
        catch (ApiException e)
        {
            ex = e;
            var wasHandled = await _apiRequestErrorHandler.TryHandleError(ex);
            await OnError(ex, wasHandled, (BulkUpdateTransactionIgnoredActionRequest)action, dispatcher);
        }

        // HttpClient timeout
        catch (TaskCanceledException e)
        {
            // A TimeoutException inner exception means HttpClient timed out and maps to 408; any
            // other cancellation maps to 499.
            var isTimeoutException = e.InnerException is TimeoutException;

            var statusCode = isTimeoutException ? 408 : 499;

            ex = new ApiException(e.Message, statusCode, e);

            var wasHandled = await _apiRequestErrorHandler.TryHandleError(ex);

            await OnError(ex, wasHandled, (BulkUpdateTransactionIgnoredActionRequest)action, dispatcher);
        }

        // Connectivity issues
        catch (HttpRequestException e)
        {
            // Connection failures are reported as status 500 and follow the same handler and
            // OnError path.
            ex = new ApiException(e.Message, 500, e);

            var wasHandled = await _apiRequestErrorHandler.TryHandleError(ex);

            await OnError(ex, wasHandled, (BulkUpdateTransactionIgnoredActionRequest)action, dispatcher);
        }
    }
}
