/*
 * Runs an account rename through the transactions service and reports the outcome as store
 * actions. A dispatched EditAccountActionRequest is picked up by EditAccountEffect, which looks up
 * the individual's id, sends an UpdateAccountCommand with the new display name, and on success
 * dispatches EditAccountAction with the same id and name. API, cancellation and HTTP failures are
 * each turned into an ApiException, passed to the shared error handler, and then end in
 * EditAccountFailedAction for that id.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.EditAccount;

/// <summary>
/// Dispatched only after the server accepted the rename, so the reducer can copy Name onto the
/// stored account.
/// </summary>
public record EditAccountAction
{
    public Guid   Id   { get; init; }
    public string Name { get; init; } = string.Empty;
}

public record EditAccountActionRequest
{
    public Guid   Id   { get; init; }
    public string Name { get; init; } = string.Empty;
}

/// <summary>
/// Carries only the id, because on failure the reducer just clears the account's loading flag and
/// the old name stays.
/// </summary>
public record EditAccountFailedAction
{
    public Guid Id { get; init; }
}

public class EditAccountEffect : IApiEffect<EditAccountActionRequest>
{
    private readonly IIndividualProvider                _individualProvider;
    private readonly TransactionsServiceClient          _client;
    private          IApiRequestErrorHandler _apiRequestErrorHandler;
    public EditAccountEffect(IIndividualProvider individualProvider, TransactionsServiceClient client, IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider     = individualProvider;
        _client                 = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }
    bool IEffect.ShouldReactToAction(object action)
    {
        return action is EditAccountActionRequest;
    }
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((EditAccountActionRequest) action, dispatcher);
        }
        catch (ApiException ex)
        {
            bool wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasErrorCodeHandled, (EditAccountActionRequest) action, dispatcher);
        }
        catch (TaskCanceledException taskCanceledEx)
        {
            // A cancellation whose inner exception is a TimeoutException is reported as 408, and
            // any other cancellation as 499.
            bool isTimeout = taskCanceledEx.InnerException is TimeoutException;
            var  ex        = new ApiException(taskCanceledEx.Message, isTimeout ? 408 : 499, taskCanceledEx);
            bool wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasErrorCodeHandled, (EditAccountActionRequest) action, dispatcher);
        }
        catch (HttpRequestException httpEx)
        {
            // Transport failures that produce no HTTP response are reported as status 500.
            var  ex = new ApiException(httpEx.Message, (int) System.Net.HttpStatusCode.InternalServerError, httpEx);
            bool wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasErrorCodeHandled, (EditAccountActionRequest) action, dispatcher);
        }
    }
    public async Task HandleRequestAsync(EditAccountActionRequest action, IDispatcher dispatcher)
    {
        var cmd = new UpdateAccountCommand
                  {
                      DisplayName = action.Name
                  };
        var individualId = await _individualProvider.GetIndividualId();
        await _client.UpdateAccountAsync(action.Id, individualId.ToString(), cmd);
        // Reached only when UpdateAccountAsync completes without throwing; otherwise a catch
        // branch in HandleAsync runs instead.
        dispatcher.Dispatch(new EditAccountAction()
                            {
                                Id   = action.Id,
                                Name = action.Name
                            });
    }
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, EditAccountActionRequest action, IDispatcher dispatcher)
    {
        // Dispatched whatever the error handler reported, so the account never stays marked as
        // loading after a failure.
        dispatcher.Dispatch(new EditAccountFailedAction()
                            {
                                Id = action.Id
                            });
        return ValueTask.CompletedTask;
    }
}
