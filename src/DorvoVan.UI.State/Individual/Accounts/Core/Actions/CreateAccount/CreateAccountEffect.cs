/*
 * Handles an account-creation request by calling the transactions service for the current
 * individual. It then dispatches the confirmed account and immediately selects it. API exceptions,
 * cancellations and HTTP request errors are all turned into one ApiException. That exception goes
 * first to the shared error handler and then to OnError through the IApiEffect interface.
 */
using System.Net.Http;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.SelectAccount;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.CreateAccount;

public class CreateAccountEffect(
    IIndividualProvider individualProvider,
    TransactionsServiceClient client,
    IApiRequestErrorHandler apiRequestErrorHandler)
    : IApiEffect<CreateAccountActionRequest>
{
    private readonly IIndividualProvider _individualProvider = individualProvider;
    private readonly TransactionsServiceClient _client = client;
    private IApiRequestErrorHandler _apiRequestErrorHandler = apiRequestErrorHandler;

    public async Task HandleRequestAsync(CreateAccountActionRequest action, IDispatcher dispatcher)
    {
        var command = new CreateAccountCommand
        {
            PlatformId = action.PlatformId
        };
        var individualId = await _individualProvider.GetIndividualId();
        var response = await _client.CreateAccountAsync(individualId, command);

        // ClientId carries the request's placeholder Id, so the reducer can swap the Loading entry
        // for the server entry keyed by response.Id.
        dispatcher.Dispatch(new CreateAccountAction
        {
            Id = response.Id,
            ClientId = action.Id,
            PlatformId = response.PlatformId,
            Name = response.DisplayName,
            Created = response.Created,
        });
        
        // Immediately select newly created account
        dispatcher.Dispatch(new SelectAccountAction { Id = response.Id });
    }

    bool IEffect.ShouldReactToAction(object action)
        => action is CreateAccountActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        API.Clients.Exceptions.ApiException apiException;
        // Exceptions other than the three types caught below propagate out of HandleAsync without
        // reaching the error handler.
        try
        {
            await HandleRequestAsync((CreateAccountActionRequest)action, dispatcher);
            return;
        }
        catch (API.Clients.Exceptions.ApiException ex)
        {
            apiException = ex;
        }
        catch (TaskCanceledException ex)
        {
            // A cancellation whose inner exception is a TimeoutException becomes 408. Any other
            // cancellation is reported as 499.
            var statusCode = ex.InnerException is TimeoutException ? 408 : 499;
            apiException = new API.Clients.Exceptions.ApiException(ex.Message, statusCode, ex);
        }
        catch (HttpRequestException ex)
        {
            apiException = new API.Clients.Exceptions.ApiException(ex.Message, 500, ex);
        }

        var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
        // The cast is needed because OnError is not declared on this class and is reached only
        // through the interface.
        await ((IApiEffect<CreateAccountActionRequest>)this).OnError(apiException, wasErrorCodeHandled, (CreateAccountActionRequest)action, dispatcher);
    }
}
