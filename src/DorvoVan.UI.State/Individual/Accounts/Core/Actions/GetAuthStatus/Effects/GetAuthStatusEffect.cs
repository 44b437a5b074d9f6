/*
 * Looks up whether one account is authenticated with the importer service for the current
 * individual, in reaction to a GetAuthStatusActionRequest. The IEffect.HandleAsync entry point
 * casts the action and calls HandleRequestAsync. That method resolves the individual id, queries
 * the client, dispatches GetAuthStatusAction with the result, then completes the request's Result
 * task. Timeouts, cancellations and transport errors are turned into ApiException and passed to
 * the shared error handler. OnError then completes the task with false and dispatches
 * GetAuthStatusRequestFailed.
 */
using System.Net.Http;
using DorvoVan.UI.API.Clients.ApiImporterService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.GetAuthStatus.Effects;

public class GetAuthStatusEffect : IApiEffect<GetAuthStatusActionRequest>, IEffect
{
    private readonly IIndividualProvider _individualProvider;
    private readonly ApiImporterServiceClient _client;
    private API.Clients.Abstractions.IApiRequestErrorHandler _apiRequestErrorHandler;

    public GetAuthStatusEffect(IIndividualProvider individualProvider, ApiImporterServiceClient client, API.Clients.Abstractions.IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(GetAuthStatusActionRequest action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();
        var isAuthenticated = await _client.GetAuthStatusAsync(individualId, action.AccountId);

        dispatcher.Dispatch(new GetAuthStatusAction
        {
            Authenticated = isAuthenticated,
            AccountId = action.AccountId
        });

        // TrySetResult leaves an already completed task untouched, and the null check skips
        // requests created with a null Result.
        action.Result?.TrySetResult(isAuthenticated);
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, GetAuthStatusActionRequest action, IDispatcher dispatcher)
    {
        // An awaiting caller sees false for a failed lookup, the same value as an unauthenticated
        // account.
        action.Result?.TrySetResult(false);
        dispatcher.Dispatch(new GetAuthStatusRequestFailed());

        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Fluxor calls HandleAsync only when this returns true, so the cast there cannot fail.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action)
    {
        return action is GetAuthStatusActionRequest;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (GetAuthStatusActionRequest)action;

        try
        {
            await HandleRequestAsync(request, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasErrorCodeHandled, request, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A TaskCanceledException whose inner exception is a TimeoutException becomes 408; any
            // other cancellation becomes 499.
            var statusCode = ex.InnerException is TimeoutException ? 408 : 499;
            var apiException = new ApiException(ex.Message, statusCode, ex);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, wasErrorCodeHandled, request, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // Transport failures carry no HTTP status, so they are reported as 500.
            var apiException = new ApiException(ex.Message, 500, ex);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, wasErrorCodeHandled, request, dispatcher);
        }
        catch (Exception ex)
        {
            // Exceptions that are not mapped fault the caller's Result task and are rethrown to
            // Fluxor, and no failure action is dispatched.
            request.Result?.TrySetException(ex);
            throw;
        }
    }
}
