/*
 * Reacts to a LoadImportTokensAction by acting on each import token whose state is listed in the
 * action's ImportStatesToHandle. For Imported tokens, the automatic import is restarted through
 * the importer client that matches the token's import method. Active tokens go to the strategy
 * resolved for the Active state, wrapped in a newly built ImportTokenUpdated event as if it had
 * arrived from messaging. The explicit IEffect members wrap this work so that HTTP failures,
 * cancellations and timeouts become ApiException values, which go to the shared error handler and
 * then to OnError.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.ApiImporterService;
using DorvoVan.UI.API.Clients.BlockchainImporterService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Extensions;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Realtime;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using TransactionsService = DorvoVan.Messaging.TransactionsService;
using ApiImporterService = DorvoVan.UI.API.Clients.ApiImporterService;
using BlockchainImporterService = DorvoVan.UI.API.Clients.BlockchainImporterService;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportTokens;

public class HandleImportStatesEffect : IApiEffect<LoadImportTokensAction>, IEffect
{
    private readonly IIndividualProvider _individualProvider;
    private readonly ITokenEventStrategy _tokenEventStrategy;
    private readonly ApiImporterServiceClient _apiClient;
    private readonly BlockchainImporterServiceClient _bcClient;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public async Task HandleRequestAsync(LoadImportTokensAction action, IDispatcher dispatcher)
    {
        // The individual id is read once and reused for every token in the loop.
        var individualId = await _individualProvider.GetIndividualId();
        
        // Tokens are processed one after another. An exception from any token ends the loop, so
        // later tokens are skipped and the error goes to the catch blocks in HandleAsync.
        foreach (var importToken in action.ImportTokens.Where(t => action.ImportStatesToHandle.Contains(t.State)))
        {
            // States in ImportStatesToHandle other than Imported and Active match no case and are
            // left alone.
            switch (importToken.State)
            {
                case TransactionsService.Enums.ImportState.Imported:
                    await RestartAutomaticImports(importToken, individualId);
                    break;
                case TransactionsService.Enums.ImportState.Active:
                    // The built event copies the token's id, account, version and message,
                    // converts the import method to its messaging form and fixes the state to
                    // Active. The same strategy used for live updates therefore runs on the loaded
                    // token.
                    await _tokenEventStrategy.Resolve(TransactionsService.Enums.ImportState.Active).OnEventReceived(
                        new TransactionsService.Events.ImportTokenUpdated(importToken.Id, individualId, importToken.PlatformAccountId, 
                            importToken.ImportMethod.ToMessagingImportMethod(), TransactionsService.Enums.ImportState.Active,
                            importToken.Version, importToken.LocalizedMessage), dispatcher); 
                    break;    
            }
        }
    }
    
    private async Task RestartAutomaticImports(ImportToken importToken, Guid individualId)
    {
        switch (importToken.ImportMethod)
        {
            // API imports restart through the API importer; all other methods besides
            // Blockchain are never restarted.
            case ImportMethodType.API:
                await _apiClient.ImportAsync(individualId, importToken.Id, new ApiImporterService.InitializeImportCommand());
                break;
            case ImportMethodType.Blockchain:
                await _bcClient.ImportAsync(individualId, importToken.Id, new BlockchainImporterService.InitializeImportCommand());
                break;
        }
    }

    /// <summary>
    /// Does nothing further; any reporting has already been done by the error handler before this
    /// is called.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadImportTokensAction action,
        IDispatcher dispatcher)
    {
        return ValueTask.CompletedTask;
    }

    public HandleImportStatesEffect(IIndividualProvider individualProvider, ITokenEventStrategy tokenEventStrategy, ApiImporterServiceClient apiClient,
        BlockchainImporterServiceClient bcClient, IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _tokenEventStrategy = tokenEventStrategy;
        _apiClient = apiClient;
        _bcClient = bcClient;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    /// <summary>
    /// This type check guarantees that the casts to LoadImportTokensAction in HandleAsync succeed.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action)
    {
        return action is LoadImportTokensAction;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((LoadImportTokensAction)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var failHandled = await _apiRequestErrorHandler.TryHandleError(ex);
            await OnError(ex, failHandled, (LoadImportTokensAction)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A cancellation caused by a timeout maps to status 408, and any other cancellation
            // maps to 499. For example, an HttpClient timeout whose inner exception is a
            // TimeoutException becomes 408.
            var isTimeout = ex.InnerException is TimeoutException;
            var apiException =
                new ApiException(ex.Message, isTimeout ? 408 : 499, ex);
            var failHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await OnError(apiException, failHandled, (LoadImportTokensAction)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // Transport failures that carry no HTTP status are reported as 500.
            var apiException = new ApiException(ex.Message, 500, ex);
            var failHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await OnError(apiException, failHandled, (LoadImportTokensAction)action, dispatcher);
        }
    }
}
