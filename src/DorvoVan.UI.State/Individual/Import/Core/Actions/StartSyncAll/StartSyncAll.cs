/*
 * Starts imports for many accounts at once. The effect skips accounts whose platform is missing or
 * unavailable for sync, and accounts whose platform's first automatic method is Partner. It starts
 * the remaining imports in parallel through IImportUtils. The reducer, running on the same
 * request, marks sync-all as started, hides the overview popup and makes sure an import group is
 * present.
 */
using System.Net.Http;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Services;
using Fluxor;
using Microsoft.Extensions.Logging;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.StartSyncAll;

public record StartSyncAllActionRequest(IEnumerable<Account> Accounts);

public class StartSyncAllEffect(
    IState<PlatformsState> platformState,
    IImportUtils importUtils,
    ILogger<StartSyncAllEffect> logger,
    IApiRequestErrorHandler apiRequestErrorHandler)
    : IApiEffect<StartSyncAllActionRequest>
{
    public async Task HandleRequestAsync(StartSyncAllActionRequest action, IDispatcher dispatcher)
    {
        var importTasks = new List<Task>();
        foreach (var account in action.Accounts)
        {
            var platform = platformState.Value.Platforms.GetValueOrDefault(account.PlatformId);
            if (!importUtils.SyncAvailable(platform) || platform is null)
            {
                continue;
            }

            // Only the first listed automatic method is used for each account.
            var importMethodType = platform.AutomaticImportMethodTypes.FirstOrDefault();

            if (importMethodType == ImportMethodType.Partner)
            {
                continue;
            }

            importTasks.Add(importUtils.StartImport(account, importMethodType));
        }

        try
        {
            // Failures of single imports are logged here instead of propagating, so one failing
            // account does not affect the others, which were already started.
            await Task.WhenAll(importTasks);
        }
        catch (Exception e)
        {
            logger.LogError(e, "Failed to start an import.");
        }
    }

    bool IEffect.ShouldReactToAction(object action)
    {
        return action is StartSyncAllActionRequest;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        ApiException apiException;
        // Unlike StartAutomaticImportEffect, there is no catch-all here, so other exceptions
        // propagate out of HandleAsync unchanged.
        try
        {
            await HandleRequestAsync((StartSyncAllActionRequest)action, dispatcher);
            return;
        }
        catch (ApiException e)
        {
            apiException = e;
        }
        catch (TaskCanceledException e)
        {
            // This is the same status mapping as in StartAutomaticImportEffect: 408 for a timeout,
            // 499 for any other cancellation and 500 for a request failure.
            apiException = new ApiException(e.Message, e.InnerException is TimeoutException ? 408 : 499, e);
        }
        catch (HttpRequestException e)
        {
            apiException = new ApiException(e.Message, 500, e);
        }

        var wasErrorCodeHandled = await apiRequestErrorHandler.TryHandleError(apiException, false);
        await ((IApiEffect<StartSyncAllActionRequest>)this).OnError(apiException, wasErrorCodeHandled,
            (StartSyncAllActionRequest)action, dispatcher);
    }
}

public class StartSyncAllRequestReducer : Reducer<ImportTokenState, StartSyncAllActionRequest>
{
    public override ImportTokenState Reduce(ImportTokenState state, StartSyncAllActionRequest action)
    {
        // A new ImportGroup with a fresh id is pushed unless there are already both active tokens
        // and at least one group. For example, with no active tokens, a group is added.
        return state with
        {
            SyncAllInitiated = true,
            ImportGroups = state.ActiveImportTokens.Any() && state.ImportGroups.Any()
                ? state.ImportGroups
                : state.ImportGroups.Push(new Models.ImportGroup(Guid.NewGuid())),
            ImportOverviewPopupVisible = false
        };
    }
}
