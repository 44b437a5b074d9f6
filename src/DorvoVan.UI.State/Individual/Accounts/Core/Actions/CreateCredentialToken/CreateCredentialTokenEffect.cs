/*
 * Saves an account's credential tokens. It deletes the account's existing tokens, creates the new
 * set, optionally checks authentication, reports success and starts the import that matches the
 * chosen method. A caller can await the outcome through the request's optional Result, which
 * becomes true on success and false on an authentication or API failure. OnError here dispatches
 * CreateCredentialTokenRequestFailed. Any exception outside the mapped types is pushed into Result
 * before being rethrown.
 */
using System.Collections.Immutable;
using System.Net.Http;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.ApiImporterService;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.GetAuthStatus;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Services;
using Fluxor;
using CredentialToken = DorvoVan.UI.State.Features.Global.Platforms.Models.CredentialToken;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.CreateCredentialToken;

public class CreateCredentialTokenEffect : IApiEffect<CreateCredentialTokenActionRequest>
{
    private readonly IIndividualProvider _individualProvider;
    private readonly IAdapter<ImportMethodType, ImportMethod> _importMethodAdapter;
    private readonly IAdapter<CredentialToken, API.Clients.TransactionsService.CredentialToken> _credentialTokenAdapter;
    private readonly TransactionsServiceClient _txClient;
    private readonly ApiImporterServiceClient _apiImporterServiceClient;
    private readonly IImportUtils _importUtils;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public CreateCredentialTokenEffect(IIndividualProvider individualProvider,
        IAdapter<ImportMethodType, ImportMethod> importMethodAdapter,
        IAdapter<CredentialToken, API.Clients.TransactionsService.CredentialToken> credentialTokenAdapter,
        TransactionsServiceClient txClient,
        ApiImporterServiceClient apiImporterServiceClient,
        IImportUtils importUtils,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _importMethodAdapter = importMethodAdapter;
        _credentialTokenAdapter = credentialTokenAdapter;
        _txClient = txClient;
        _apiImporterServiceClient = apiImporterServiceClient;
        _importUtils = importUtils;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    /// <summary>
    /// The steps run in a fixed order: delete, create, optional auth check, success dispatch, then
    /// import start. An exception at any await stops the sequence and leaves Result for HandleAsync
    /// to settle.
    /// </summary>
    public async Task HandleRequestAsync(CreateCredentialTokenActionRequest action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();
        var accountId = action.AccountId;

        // Delete existing tokens before creating new ones
        await _txClient.DeleteAccountCredentialTokensAsync(individualId, accountId);

        // The import method and each token are mapped to the transactions-service types through
        // the adapters' ToRemote.
        var command = new CreateCredentialTokensCommand
        {
            ImportMethod = _importMethodAdapter.ToRemote(action.ImportMethod),
            CredentialTokens = action.CredentialTokens.Select(t => _credentialTokenAdapter.ToRemote(t)).ToImmutableList()
        };
        await _txClient.CreateCredentialTokensAsync(individualId, accountId, command);
        
        // Handle authentication validation if requested
        if (action.ValidateCredentials)
        {            
            // Tokens are stored before this check, so a failed check leaves the new tokens saved
            // on the server.
            var authenticated = await _apiImporterServiceClient.GetAuthStatusAsync(individualId, action.AccountId);
            // The auth status is dispatched whether or not authentication succeeded.
            dispatcher.Dispatch(new GetAuthStatusAction
            {
                Authenticated = authenticated,
                AccountId = accountId
            });

            // On failure the save is reported as failed and Result gets false. No success action
            // is dispatched and no import starts.
            if (!authenticated)
            {
                dispatcher.Dispatch(new CreateCredentialTokenRequestFailed { AccountId = action.AccountId });
                action.Result?.SetResult(authenticated);
                return;
            }
        }

        dispatcher.Dispatch(new CreateCredentialTokenAction
        {
            AccountId = accountId
        });

        // Import methods other than these three start no import but still report success below.
        switch (action.ImportMethod)
        {
            case ImportMethodType.Blockchain:
                _importUtils.StartBlockchainImport(accountId, action.ImportStartDate);
                break;
            case ImportMethodType.API:
                _importUtils.StartApiImport(accountId, action.ImportStartDate);
                break;
            case ImportMethodType.OAuth:
                _importUtils.StartOAuthImport(accountId, action.ImportStartDate);
                break;
            default:
                break;
        }
        
        // Result is optional. When it is null, the dispatched actions are the only record of the
        // outcome.
        action.Result?.SetResult(true);
    }

    /// <summary>
    /// Runs after the error handler. It clears the saving state through the failed action and
    /// resolves Result with false, whatever wasErrorCodeHandled is.
    /// </summary>
    public ValueTask OnError(API.Clients.Exceptions.ApiException ex, bool wasErrorCodeHandled, CreateCredentialTokenActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new CreateCredentialTokenRequestFailed { AccountId = action.AccountId });
        action.Result?.SetResult(false);
        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action)
        => action is CreateCredentialTokenActionRequest;

    /// <summary>
    /// API exceptions pass through unchanged. Timeouts map to 408, other cancellations to 499, and
    /// HTTP request errors to 500.
    /// </summary>
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        API.Clients.Exceptions.ApiException apiException;
        try
        {
            await HandleRequestAsync((CreateCredentialTokenActionRequest)action, dispatcher);
            return;
        }
        catch (API.Clients.Exceptions.ApiException ex)
        {
            apiException = ex;
        }
        catch (TaskCanceledException ex)
        {
            var statusCode = ex.InnerException is TimeoutException ? 408 : 499;
            apiException = new API.Clients.Exceptions.ApiException(ex.Message, statusCode, ex);
        }
        catch (HttpRequestException ex)
        {
            apiException = new API.Clients.Exceptions.ApiException(ex.Message, 500, ex);
        }
        catch (Exception ex)
        {
            ((CreateCredentialTokenActionRequest)action).Result?.TrySetException(ex);
            // Any other exception faults Result through TrySetException so awaiting callers see
            // it. It is then rethrown with its original stack, skipping the error handler and
            // OnError.
            throw;
        }

        var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
        await ((IApiEffect<CreateCredentialTokenActionRequest>)this).OnError(apiException, wasErrorCodeHandled, (CreateCredentialTokenActionRequest)action, dispatcher);
    }
}
