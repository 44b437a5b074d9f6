/*
 * Completes an OAuth authorization and starts an import from it. A dispatched
 * ExchangeOAuthCodeRequestAction carries the code and state from the authorization redirect. The
 * effect saves the tokens through the importer service, creates an OAuth import token in the
 * transactions service for the returned platform account, and starts the import with that token.
 * It then navigates to the import page and dispatches ExchangeOAuthCodeAction. API, cancellation
 * and HTTP failures end in ExchangeOAuthCodeActionFailed, which the reducers use to clear the
 * loading flag and set OAuthImportFailed.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.ApiImporterService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.ExchangeOAuthCode;

public record ExchangeOAuthCodeRequestAction
{
    public required string Code { get; init; }
    public required string State { get; init; }
}

/// <summary>
/// Carries no data, because the failed reducer only needs to know that the exchange ended in an
/// error.
/// </summary>
public record ExchangeOAuthCodeActionFailed
{
}

public class ExchangeOAuthCodeRequestEffect : IApiEffect<ExchangeOAuthCodeRequestAction>
{
    private readonly NavigationManager              _navigator;
    private readonly IIndividualProvider            _individualProvider;
    private readonly ApiImporterServiceClient       _client;
    private readonly TransactionsServiceClient       _txClient;
    private          IApiRequestErrorHandler _apiRequestErrorHandler;
    public ExchangeOAuthCodeRequestEffect(
        NavigationManager                            navigator,
        IIndividualProvider                           individualProvider,
        ApiImporterServiceClient                      client,
        TransactionsServiceClient                      txClient,
        IApiRequestErrorHandler           apiRequestErrorHandler)
    {
        _navigator              = navigator;
        _individualProvider     = individualProvider;
        _client                 = client;
        _txClient               = txClient;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }
    bool IEffect.ShouldReactToAction(object action)
    {
        return action is ExchangeOAuthCodeRequestAction;
    }
    /// <summary>
    /// Errors are mapped as in the other API effects: a timeout cancellation becomes 408, any other
    /// cancellation 499, and an HttpRequestException 500, and each path then ends in OnError.
    /// </summary>
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((ExchangeOAuthCodeRequestAction) action, dispatcher);
        }
        catch (ApiException ex)
        {
            bool wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasErrorCodeHandled, (ExchangeOAuthCodeRequestAction) action, dispatcher);
        }
        catch (TaskCanceledException taskCanceledEx)
        {
            bool isTimeout = taskCanceledEx.InnerException is TimeoutException;
            var  ex        = new ApiException(taskCanceledEx.Message, isTimeout ? 408 : 499, taskCanceledEx);
            bool wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasErrorCodeHandled, (ExchangeOAuthCodeRequestAction) action,  dispatcher);
        }
        catch (HttpRequestException httpEx)
        {
            var  ex = new ApiException(httpEx.Message, (int) System.Net.HttpStatusCode.InternalServerError, httpEx);
            bool wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasErrorCodeHandled, (ExchangeOAuthCodeRequestAction) action, dispatcher);
        }
    }
    public async Task HandleRequestAsync(
        ExchangeOAuthCodeRequestAction action,
        IDispatcher                    dispatcher)
    {
        var cmd = new SaveOAuthTokensCommand
                  {
                      State = action.State,
                      Code  = action.Code
                  };
        // The same individual id is passed to all three service calls that follow.
        var              individualId = await _individualProvider.GetIndividualId();
        // The returned OAuthState supplies the platform account id and the import start date,
        // which are used for the import token and the navigation target.
        OAuthState oAuthState     = await _client.SaveOAuthTokensAsync(individualId, cmd);

        // The steps must run in this order: the import token needs the saved OAuth state, and
        // ImportAsync needs the token's Id. If any step throws, the later steps are skipped,
        // including navigation.
        var token = await _txClient.CreateImportTokenAsync(individualId,
                                                           new CreateImportTokenCommand
                                                           {
                                                               PlatformAccountId = oAuthState.PlatformAccountId,
                                                               ImportMethod = ImportMethod.OAuth,
                                                               ImportStartDate = oAuthState.ImportStartDate
                                                           });
        await _client.ImportAsync(individualId, token.Id, new InitializeImportCommand());

        // Navigation happens before the success action is dispatched, and the query string carries
        // the platform account id from the saved OAuth state.
        _navigator.NavigateTo($"/individual/import?accountId={oAuthState.PlatformAccountId}");
        dispatcher.Dispatch(new ExchangeOAuthCodeAction());
    }
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, ExchangeOAuthCodeRequestAction action, IDispatcher dispatcher)
    {
        // Dispatched whether or not the error handler dealt with the error, so the exchange never
        // stays marked as loading.
        dispatcher.Dispatch(new ExchangeOAuthCodeActionFailed());
        return ValueTask.CompletedTask;
    }
}
