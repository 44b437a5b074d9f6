/*
 * Deletes an account's credential tokens through the transactions service when a
 * DeleteAccountCredentialsActionRequest is dispatched. It reports the outcome twice: as a
 * dispatched action for reducers, and through the request's Result for the caller that awaits it.
 * Fluxor routes the request into HandleAsync, which runs HandleRequestAsync. API, cancellation and
 * HTTP failures are turned into an ApiException and passed to ReportErrorAsync, which consults the
 * shared error handler and then calls OnError. Any other exception faults Result and is rethrown.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.DeleteAccountCredentials;

public class DeleteAccountCredentialsEffect : IApiEffect<DeleteAccountCredentialsActionRequest>, IEffect
{
    private readonly IIndividualProvider _individualProvider;
    private readonly TransactionsServiceClient _txClient;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public DeleteAccountCredentialsEffect(
        IIndividualProvider individualProvider,
        TransactionsServiceClient txClient,
        IApiRequestErrorHandler apiRequestErrorHandler
    )
    {
        _individualProvider = individualProvider;
        _txClient = txClient;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(
        DeleteAccountCredentialsActionRequest action,
        IDispatcher dispatcher
    )
    {
        // The individual ID is fetched for each request; a failure here takes the same error path
        // as a failed delete call.
        var individualId = await _individualProvider.GetIndividualId();
        await _txClient.DeleteAccountCredentialTokensAsync(individualId, action.AccountId);
        // This is dispatched only after the delete call returns, so reducers never see a success
        // for a failed request.
        dispatcher.Dispatch(new DeleteAccountCredentialsAction { AccountId = action.AccountId });
        action.Result.TrySetResult(true);
    }

    public ValueTask OnError(
        ApiException ex,
        bool wasErrorCodeHandled,
        DeleteAccountCredentialsActionRequest action,
        IDispatcher dispatcher
    )
    {
        dispatcher.Dispatch(new DeleteAccountCredentialsRequestFailed { AccountId = action.AccountId });
        // TrySetResult leaves an already completed Result unchanged instead of throwing.
        action.Result.TrySetResult(false);
        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action) => action is DeleteAccountCredentialsActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (DeleteAccountCredentialsActionRequest)action;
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
            // A cancellation that wraps a TimeoutException becomes 408; any other cancellation
            // becomes 499.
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
            // Result is faulted so that an awaiting caller sees the exception instead of waiting
            // forever.
            request.Result?.TrySetException(exception);
            throw;
        }
    }

    private async Task ReportErrorAsync(
        ApiException exception,
        DeleteAccountCredentialsActionRequest request,
        IDispatcher dispatcher
    )
    {
        var wasHandled = await _apiRequestErrorHandler.TryHandleError(exception, false);
        await OnError(exception, wasHandled, request, dispatcher);
    }
}
