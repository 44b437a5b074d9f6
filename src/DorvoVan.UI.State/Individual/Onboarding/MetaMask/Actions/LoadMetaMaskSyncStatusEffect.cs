/*
 * Runs the MetaMask sync-status request in the same way as the CoinStats load, but through
 * GetSyncStatus2Async. It resolves the current individual's id, fetches the sync results, maps
 * each one through the MetaMask adapter, and dispatches them as a completed action. OnError
 * dispatches a failure action so its reducer can mark the state Loaded.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Onboarding.Models;
using DorvoVan.UI.State.Infrastructure.Effects;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.MetaMask.Actions;

public class LoadMetaMaskSyncStatusEffect(
    TransactionsServiceClient txServiceClient,
    IIndividualProvider individualProvider,
    IAdapter<PartnerSyncResult, MetaMaskPortfolioSyncResult> adapter,
    IApiRequestErrorHandler apiRequestErrorHandler)
    : IApiEffect<LoadMetaMaskSyncStatusRequest>
{
    public IApiRequestErrorHandler ApiRequestErrorHandler => apiRequestErrorHandler;

    public async Task HandleRequestAsync(
        LoadMetaMaskSyncStatusRequest action,
        IDispatcher dispatcher)
    {
        // The id has to be awaited before the fetch because the service call needs it.
        var individualId = await individualProvider.GetIndividualId();
        var syncResults = await txServiceClient.GetSyncStatus2Async(individualId);

        dispatcher.Dispatch(new LoadMetaMaskSyncStatusCompleted
        {
            SyncResults = syncResults.Select(adapter.ToLocal).ToImmutableArray()
        });
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadMetaMaskSyncStatusRequest action,
        IDispatcher dispatcher)
    {
        // Sent whether or not the error code was handled, so a failed request still reaches the
        // failure reducer.
        dispatcher.Dispatch(new LoadMetaMaskSyncStatusFailed());
        return ValueTask.CompletedTask;
    }
}
