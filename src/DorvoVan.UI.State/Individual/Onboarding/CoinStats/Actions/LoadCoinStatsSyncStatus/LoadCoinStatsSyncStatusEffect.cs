/*
 * Runs the CoinStats sync-status request. It awaits the current individual's id, fetches that
 * individual's sync statuses from the transactions service, converts each one to PartnerSyncResult
 * with the adapter, and dispatches them as a completed action. OnError takes an ApiException and
 * dispatches the failure action instead, so the reducers can close the loading phase that the
 * request reducer opened.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Onboarding.Models;
using DorvoVan.UI.State.Infrastructure.Effects;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.CoinStats.Actions.LoadCoinStatsSyncStatus;

public class LoadCoinStatsSyncStatusEffect(
    TransactionsServiceClient client,
    IIndividualProvider individualProvider,
    IAdapter<PartnerSyncResult, CoinStatsSyncResult> adapter,
    IApiRequestErrorHandler apiRequestErrorHandler)
    : IApiEffect<LoadCoinStatsSyncStatusActionRequest>
{
    public IApiRequestErrorHandler ApiRequestErrorHandler => apiRequestErrorHandler;

    public async Task HandleRequestAsync(
        LoadCoinStatsSyncStatusActionRequest action,
        IDispatcher dispatcher)
    {
        // The id must be resolved first because the sync-status call is keyed by it.
        var individualId = await individualProvider.GetIndividualId();
        var syncStatusList = await client.GetSyncStatusAsync(individualId);
        dispatcher.Dispatch(new LoadCoinStatsSyncStatusAction
        {
            SyncResults = syncStatusList
                .Select(syncStatus => adapter.ToLocal(syncStatus))
                .ToImmutableList()
        });
    }

    public ValueTask OnError(
        ApiException ex,
        bool wasErrorCodeHandled,
        LoadCoinStatsSyncStatusActionRequest action,
        IDispatcher dispatcher)
    {
        // Dispatched whatever wasErrorCodeHandled says, so the failure reducer always gets the
        // chance to set the state back to Loaded.
        dispatcher.Dispatch(new LoadCoinStatusSyncStatusRequestFailed());
        return ValueTask.CompletedTask;
    }
}
