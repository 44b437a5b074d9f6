/*
 * Loads billing tier progress for one year at a time into a map keyed by year. A request action
 * marks that year's entry as Loading, creating an empty entry if none exists. The effect resolves
 * the individual ID, fetches that year's progress, converts it to the local model and dispatches
 * LoadBillingTierProgressAction. That reducer stores the new entry as Loaded. On failure, OnError
 * dispatches LoadBillingTierProgressActionRequestFailed, which also marks the entry Loaded but
 * keeps its existing data, so the state holds no separate error flag. Each year loads and fails
 * independently of the others.
 */
using DorvoVan.UI.State.Features.Individual.Billing.Actions.LoadBilling;
using DorvoVan.UI.State.Features.Individual.Billing.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using System.Collections.Immutable;
using Blazored.LocalStorage;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Billing.Store;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using BillingTierProgress = DorvoVan.UI.State.Features.Individual.Billing.Models.BillingTierProgress;
using BillingTierProgressDto = DorvoVan.UI.API.Clients.BillingService.BillingTierProgress;

namespace DorvoVan.UI.State.Features.Individual.Billing.Actions.LoadBillingTierProgress;

/// <summary>
/// Carries the converted progress together with the year it belongs to, so the reducer knows which
/// map key to replace.
/// </summary>
public record LoadBillingTierProgressAction(int Year, BillingTierProgress BillingTierProgress);

/// <summary>
/// Carries only the year, because on failure nothing but that entry's loading flag changes.
/// </summary>
public record LoadBillingTierProgressActionRequestFailed(int Year);

public class LoadBillingTierProgressEffect(
    BillingServiceClient client, 
    IAdapter<BillingTierProgress, BillingTierProgressDto> adapter,
    IIndividualProvider individualProvider,
    IApiRequestErrorHandler apiRequestErrorHandler
    ) : IApiEffect<LoadBillingTierProgressActionRequest>, IEffect
{
    public async Task HandleRequestAsync(LoadBillingTierProgressActionRequest action, IDispatcher dispatcher)
    {
        // The individual ID is looked up asynchronously on each request rather than taken from the
        // action.
        var individualId = await individualProvider.GetIndividualId();

        var progressFromBackend = await client.GetBillingTierProgressAsync(individualId, action.Year);

        var localProgress = adapter.ToLocal(progressFromBackend);
        
        dispatcher.Dispatch(new LoadBillingTierProgressAction(action.Year, localProgress));
    }

    /// <summary>
    /// This overrides the interface's error path. It dispatches the failure action for every error,
    /// whether or not the shared handler already dealt with the status code.
    /// </summary>
    public async ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadBillingTierProgressActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new LoadBillingTierProgressActionRequestFailed(action.Year));
        
        // This awaits an already-completed task, so the method finishes synchronously.
        await ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action) => action is LoadBillingTierProgressActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((LoadBillingTierProgressActionRequest)action, dispatcher);
        }
        catch (ApiException ex)
        {
            await ReportErrorAsync(ex, (LoadBillingTierProgressActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A timeout maps to 408 and any other cancellation to 499; either way, OnError then
            // clears the Loading flag for that year.
            var statusCode = ex.InnerException is TimeoutException ? 408 : 499;
            await ReportErrorAsync(new ApiException(ex.Message, statusCode, ex), (LoadBillingTierProgressActionRequest)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            await ReportErrorAsync(new ApiException(ex.Message, 500, ex), (LoadBillingTierProgressActionRequest)action, dispatcher);
        }
    }

    private async Task ReportErrorAsync(ApiException ex, LoadBillingTierProgressActionRequest action, IDispatcher dispatcher)
    {
        var wasErrorCodeHandled = await apiRequestErrorHandler.TryHandleError(ex, false);

        await ((IApiEffect<LoadBillingTierProgressActionRequest>)this).OnError(ex, wasErrorCodeHandled, action, dispatcher);
    }
}

/// <summary>
/// Marks only the requested year as Loading; other years' entries are unaffected.
/// </summary>
public class LoadBillingTierProgressActonRequestReducer : Reducer<BillingState, LoadBillingTierProgressActionRequest>
{
    public override BillingState Reduce(BillingState state, LoadBillingTierProgressActionRequest action)
    {
        return state with
        {
            BillingTierProgressByYear = state.BillingTierProgressByYear.ContainsKey(action.Year)
                ? state.BillingTierProgressByYear.SetItem(action.Year, state.BillingTierProgressByYear[action.Year] with
                {
                    LoadingValue = LoadingValue.Loading
                })
                : state.BillingTierProgressByYear.SetItem(action.Year, new BillingTierProgress
                {
                    LoadingValue = LoadingValue.Loading
                })
        };
    }
}

public class LoadBillingTierProgressActionReducer : Reducer<BillingState, LoadBillingTierProgressAction>
{
    public override BillingState Reduce(BillingState state, LoadBillingTierProgressAction action)
    {
        return state with
        {
            BillingTierProgressByYear = state.BillingTierProgressByYear.SetItem(action.Year, action.BillingTierProgress with
            {
                LoadingValue = LoadingValue.Loaded
            })
        };
    }
}

/// <summary>
/// Ends the Loading state for the failed year without changing its data.
/// </summary>
public class LoadBillingTierProgressActonRequestFailedReducer : Reducer<BillingState, LoadBillingTierProgressActionRequestFailed>
{
    public override BillingState Reduce(BillingState state, LoadBillingTierProgressActionRequestFailed action)
    {
        return state with
        {
            BillingTierProgressByYear = state.BillingTierProgressByYear.ContainsKey(action.Year)
                ? state.BillingTierProgressByYear.SetItem(action.Year, state.BillingTierProgressByYear[action.Year] with
                {
                    LoadingValue = LoadingValue.Loaded
                })
                : state.BillingTierProgressByYear.SetItem(action.Year, new BillingTierProgress
                {
                    LoadingValue = LoadingValue.Loaded
                })
        };
    }
}
