/*
 * Deletes a parent's sub-accounts one at a time through the transactions service when a
 * DeleteSubAccountsActionRequest is dispatched. HandleRequestAsync records each ID once its delete
 * call returns, in a list tied to the request. On success it dispatches DeleteSubAccountsAction
 * with that list and sets Result true. On an API, cancellation or HTTP failure, HandleAsync routes
 * through ReportErrorAsync to OnError. OnError dispatches the same action with the IDs deleted so
 * far and sets Result false, so deletions made before the failure still reach the state.
 */
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.DeleteSubAccounts;

public class DeleteSubAccountsEffect : IApiEffect<DeleteSubAccountsActionRequest>, IEffect
{
    private readonly IIndividualProvider _individualProvider;
    private readonly TransactionsServiceClient _client;
    private IApiRequestErrorHandler _apiRequestErrorHandler;
    /// <summary>
    /// Keyed by request instance; the table holds its keys weakly, so an entry does not keep a
    /// finished request alive.
    /// </summary>
    private readonly ConditionalWeakTable<DeleteSubAccountsActionRequest, List<Guid>> _successfullyDeletedIds = new();

    public DeleteSubAccountsEffect(
        IIndividualProvider individualProvider,
        TransactionsServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler
    )
    {
        _individualProvider = individualProvider;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(DeleteSubAccountsActionRequest action, IDispatcher dispatcher)
    {
        var deletedIds = new List<Guid>();
        // Registered before any await, so OnError finds an entry even if fetching the individual
        // ID fails; the list is filled in place afterwards.
        _successfullyDeletedIds.AddOrUpdate(action, deletedIds);
        var individualId = await _individualProvider.GetIndividualId();

        foreach (var accountId in action.AccountIdsToDelete)
        {
            // The calls run one after another, and the first failure stops the loop. For IDs [A,
            // B, C] with B failing, deletedIds is [A] and OnError dispatches [A].
            await _client.DeleteAccountAsync(individualId, accountId);
            deletedIds.Add(accountId);
        }
        
        dispatcher.Dispatch(new DeleteSubAccountsAction
        {
            ParentAccountId = action.ParentAccountId,
            AccountIdsToDelete = deletedIds.ToImmutableList()
        });
        action.Result.TrySetResult(true);
    }

    public ValueTask OnError(
        ApiException ex,
        bool wasErrorCodeHandled,
        DeleteSubAccountsActionRequest action,
        IDispatcher dispatcher
    )
    {
        dispatcher.Dispatch(new DeleteSubAccountsAction
        {
            ParentAccountId = action.ParentAccountId,
            AccountIdsToDelete = _successfullyDeletedIds.TryGetValue(action, out var deletedIds)
                ? deletedIds.ToImmutableList()
                : ImmutableList<Guid>.Empty
        });
        action.Result.TrySetResult(false);
        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action) => action is DeleteSubAccountsActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (DeleteSubAccountsActionRequest)action;
        try
        {
            await HandleRequestAsync(request, dispatcher);
        }
        catch (ApiException apiException)
        {
            await ReportErrorAsync(apiException, request, dispatcher);
        }
        catch (TaskCanceledException canceledException)
        {
            var statusCode = canceledException.InnerException is TimeoutException ? 408 : 499;
            await ReportErrorAsync(
                new ApiException(canceledException.Message, statusCode, canceledException),
                request,
                dispatcher
            );
        }
        catch (HttpRequestException httpException)
        {
            await ReportErrorAsync(new ApiException(httpException.Message, 500, httpException), request, dispatcher);
        }
        catch (Exception exception)
        {
            // No DeleteSubAccountsAction is dispatched on this path; Result is faulted and the
            // exception is rethrown.
            request.Result?.TrySetException(exception);
            throw;
        }
    }

    private async Task ReportErrorAsync(
        ApiException exception,
        DeleteSubAccountsActionRequest request,
        IDispatcher dispatcher
    )
    {
        var wasHandled = await _apiRequestErrorHandler.TryHandleError(exception, false);
        await OnError(exception, wasHandled, request, dispatcher);
    }
}
