/*
 * Starts an automatic import for one platform account. It maps the app's import method to the API
 * enum and creates an import token through the transactions service. It then asks either the
 * blockchain importer or the API importer to begin importing under that token. A caller can await
 * the new token's id through the action's TaskCompletionSource, which gets the id on success and
 * the error on failure. The explicit IEffect members turn HTTP failures into ApiException, then
 * pass it to the shared error handler and to OnError.
 */
using System.Net.Http;
using System.Threading.Tasks;
using DorvoVan.UI.API.Clients.ApiImporterService;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.BlockchainImporterService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportTokens;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using System;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.StartAutomaticImport;

public record StartAutomaticImportAction : IActionResult<Guid>
{
    public Guid AccountId { get; init; }
    public DateTimeOffset? ImportStartDate { get; init; }
    public ImportMethodType ImportMethod { get; init; }

    /// <summary>
    /// Optional: when it is null, no caller is waiting and the effect runs without reporting back.
    /// </summary>
    public TaskCompletionSource<Guid>? Result { get; init; }
}

public class StartAutomaticImportEffect(
    IIndividualProvider individualProvider,
    IAdapter<ImportMethodType, ImportMethod> importMethodAdapter,
    ApiImporterServiceClient apiClient,
    BlockchainImporterServiceClient blockchainClient,
    TransactionsServiceClient txClient,
    IApiRequestErrorHandler apiRequestErrorHandler
) : IApiEffect<StartAutomaticImportAction>
{
    public async Task HandleRequestAsync(StartAutomaticImportAction action, IDispatcher dispatcher)
    {
        var importMethod = importMethodAdapter.ToRemote(action.ImportMethod);

        var individualId = await individualProvider.GetIndividualId();

        // The token has to exist before either importer is called, because both importers take its
        // Id.
        var importToken = await txClient.CreateImportTokenAsync(individualId,
            new CreateImportTokenCommand
            {
                PlatformAccountId = action.AccountId,
                ImportStartDate = action.ImportStartDate,
                ImportMethod = importMethod
            });

        // Only the Blockchain method goes to the blockchain importer, and every other mapped
        // method is sent to the API importer.
        if (importMethod is ImportMethod.Blockchain)
        {
            await blockchainClient.ImportAsync(individualId, importToken.Id,
                new DorvoVan.UI.API.Clients.BlockchainImporterService.InitializeImportCommand());
        }
        else
        {
            await apiClient.ImportAsync(individualId, importToken.Id,
                new DorvoVan.UI.API.Clients.ApiImporterService.InitializeImportCommand());
        }

        action.Result?.TrySetResult(importToken.Id);
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, StartAutomaticImportAction action,
        IDispatcher dispatcher)
    {
        if (ex.StatusCode is 409)
        {
            // If the user presses the buttons on two different windows at the same time, then
            // the second attempt will conflict with the first.
            // To fix this, we will have to reload the import tokens.
            dispatcher.Dispatch(
                new LoadImportTokensActionRequest
                {
                    AccountId = action.AccountId
                });
        }

        // The awaiting caller still receives the failure, even when a 409 has also triggered a
        // token reload.
        action.Result?.TrySetException(ex);
        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action)
    {
        return action is StartAutomaticImportAction;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        ApiException apiException;
        try
        {
            await HandleRequestAsync((StartAutomaticImportAction)action, dispatcher);
            return;
        }
        catch (ApiException e)
        {
            apiException = e;
        }
        catch (TaskCanceledException e)
        {
            // A cancellation caused by a timeout becomes status 408, and any other cancellation
            // becomes 499, so the error handler and OnError can tell the two apart.
            apiException = new ApiException(e.Message, e.InnerException is TimeoutException ? 408 : 499, e);
        }
        catch (HttpRequestException e)
        {
            apiException = new ApiException(e.Message, 500, e);
        }
        catch (Exception e)
        {
            ((StartAutomaticImportAction)action).Result?.TrySetException(e);
            // Exceptions that are not HTTP-related still fault the caller's task before being
            // rethrown, so the awaiting caller is released with the same error.
            throw;
        }

        // The shared handler runs first, and whether it handled the status code is passed on to
        // OnError.
        var wasErrorCodeHandled = await apiRequestErrorHandler.TryHandleError(apiException, false);
        await ((IApiEffect<StartAutomaticImportAction>)this).OnError(apiException, wasErrorCodeHandled,
            (StartAutomaticImportAction)action, dispatcher);
    }
}
