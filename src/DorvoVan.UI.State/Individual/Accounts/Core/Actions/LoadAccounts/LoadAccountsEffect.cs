/*
 * Loads the current individual's accounts from the transactions service when a
 * LoadAccountsRequestAction is dispatched. HandleRequestAsync maps each account DTO to a local
 * Account and maps its credential tokens to local CredentialToken values. It then dispatches one
 * LoadAccountsAction holding both maps, keyed by account id. Timeouts, cancellations and transport
 * errors are turned into ApiException and go through the shared error handler before OnError
 * dispatches LoadAccountsRequestFailedAction. Other exceptions are not caught.
 */
using System.Collections.Immutable;
using System.Net.Http;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using CredentialToken = DorvoVan.UI.State.Features.Global.Platforms.Models.CredentialToken;
using CredentialTokenDTO = DorvoVan.UI.API.Clients.TransactionsService.CredentialToken;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.LoadAccounts;

public class LoadAccountsEffect : IApiEffect<LoadAccountsRequestAction>, IEffect
{
    private readonly IIndividualProvider _individualProvider;
    private readonly IAdapter<Account, CryptoPlatformAccountDTO> _accountAdapter;
    private readonly IAdapter<CredentialToken, CredentialTokenDTO> _credentialAdapter;
    private readonly TransactionsServiceClient _client;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public LoadAccountsEffect(
        IIndividualProvider individualProvider,
        IAdapter<Account, CryptoPlatformAccountDTO> accountAdapter,
        IAdapter<CredentialToken, CredentialTokenDTO> credentialAdapter,
        TransactionsServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _accountAdapter = accountAdapter;
        _credentialAdapter = credentialAdapter;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(LoadAccountsRequestAction action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();
        var accounts = await _client.GetAccountsAsync(individualId);

        // Select is lazy, so the adapter runs only when ToImmutableDictionary enumerates this
        // below.
        var mappedAccounts = accounts.Select(i => _accountAdapter.ToLocal(i));

        // Pairs the DTO id with that account's mapped tokens. The credentials map is keyed by the
        // DTO id, while the accounts map is keyed by the mapped Account's Id.
        var credentials = accounts
            .Select(i => new { i.Id, Credentials = i.AccountCredentials.Select(c => _credentialAdapter.ToLocal(c)) });

        dispatcher.Dispatch(new LoadAccountsAction
        {
            Accounts = mappedAccounts.ToImmutableDictionary(o => o.Id),
            Credentials = credentials.ToImmutableDictionary(o => o.Id, o => new AccountCredentials
            {
                CredentialTokens = o.Credentials.ToImmutableList()
            })
        });
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadAccountsRequestAction action, IDispatcher dispatcher)
    {
        // wasErrorCodeHandled is not checked, so the failure action is dispatched whether or not
        // the handler dealt with the error.
        dispatcher.Dispatch(new LoadAccountsRequestFailedAction());

        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action)
    {
        return action is LoadAccountsRequestAction;
    }

    /// <summary>
    /// Only ApiException, TaskCanceledException and HttpRequestException are caught; any other
    /// exception propagates to Fluxor.
    /// </summary>
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (LoadAccountsRequestAction)action;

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
            // Same mapping as the other effects: 408 for a timeout, 499 for any other
            // cancellation.
            var statusCode = ex.InnerException is TimeoutException ? 408 : 499;
            var apiException = new ApiException(ex.Message, statusCode, ex);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, wasErrorCodeHandled, request, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            var apiException = new ApiException(ex.Message, 500, ex);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, wasErrorCodeHandled, request, dispatcher);
        }
    }
}
