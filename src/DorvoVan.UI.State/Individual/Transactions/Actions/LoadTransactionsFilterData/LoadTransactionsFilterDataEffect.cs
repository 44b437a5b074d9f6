/*
 * Loads the option lists for the transaction filters. It derives the current page path from the
 * navigation URI and, for each known page, starts requests for distinct assets, tax years or
 * classifications, which then run concurrently. When they finish, it dispatches one action
 * carrying every list that was fetched and empty sets for the rest. It then requests standard
 * assets for those ids and, silently, the user-scoped assets. On an API error it dispatches a
 * failure action so the loading state ends.
 */
using System.Collections.Immutable;
using DorvoVan.TransactionModel;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Assets.Actions.LoadAssets;
using DorvoVan.UI.State.Features.Global.Assets.Actions.LoadUserScopedAssets;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Transactions.Adapters.Extensions;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionsFilterData;

public class LoadTransactionsFilterDataEffect(
    IIndividualProvider individualProvider,
    IAdapter<Classification, ClassificationReference> classificationAdapter,
    TransactionsServiceClient client,
    NavigationManager navigationManager,
    IApiRequestErrorHandler apiRequestErrorHandler) : IApiEffect<LoadTransactionsFilterDataRequestAction>
{
    public IApiRequestErrorHandler ApiRequestErrorHandler => apiRequestErrorHandler;

    public async Task HandleRequestAsync(LoadTransactionsFilterDataRequestAction action, IDispatcher dispatcher)
    {
        var individualId = await individualProvider.GetIndividualId();

        // Each task stays null when the current page does not need that list; null tasks are left
        // out of the wait and map to empty sets.
        Task<ICollection<string>>? assetsTask = null;
        Task<ICollection<int>>? yearsTask = null;
        Task<ICollection<int>>? classificationsTask = null;

        // Gives a root-relative path with the query string dropped, e.g. a URI equal to the base
        // URI followed by individual/import?tab=2 becomes /individual/import.
        var currentUrl = navigationManager
            .Uri
            .Replace(navigationManager.BaseUri, "/")
            .Split("?")
            .First();

        // Matching is exact, so any other path, including one with a trailing slash, starts no
        // request and the dispatched action carries three empty sets.
        switch (currentUrl)
        {
            case "/individual/missing-basis-troubleshooting":
                // Calls start immediately and are not awaited one by one, so the requests for one
                // page overlap.
                assetsTask = client.GetDistinctAssetsAsync(individualId);
                classificationsTask = client.GetDistinctClassificationsAsync(individualId);
                break;
            case "/individual/transactions":
                yearsTask = client.GetDistinctYearsAsync(individualId);
                assetsTask = client.GetDistinctAssetsAsync(individualId);
                classificationsTask = client.GetDistinctClassificationsAsync(individualId);
                break;
            case "/individual/import":
                yearsTask = client.GetDistinctYearsAsync(individualId);
                assetsTask = client.GetDistinctAssetsAsync(individualId);
                break;
            case "/individual/asset-balance-report":
                classificationsTask = client.GetDistinctClassificationsAsync(individualId);
                assetsTask = client.GetDistinctAssetsAsync(individualId);
                break;
            case "/individual/settings/advanced":
                assetsTask = client.GetDistinctAssetsAsync(individualId);
                break;
        }

        // An empty list completes at once; if any request failed, the await rethrows and none of
        // the dispatches below run.
        await Task.WhenAll(new List<Task>()
            .AppendIf(assetsTask is not null, assetsTask!)
            .AppendIf(yearsTask is not null, yearsTask!)
            .AppendIf(classificationsTask is not null, classificationsTask!)
        );

        // Classification ids pass through the adapter to become local classifications, and each
        // hash set drops duplicate values returned by the service.
        var loadTransactionsFilterDataAction = new LoadTransactionsFilterDataAction()
        {
            TaxYears = yearsTask is not null && yearsTask.IsCompletedSuccessfully
                ? yearsTask.Result.ToImmutableHashSet()
                : [],
            AssetIds = assetsTask is not null && assetsTask.IsCompletedSuccessfully
                ? assetsTask.Result.ToImmutableHashSet()
                : [],
            Classifications = classificationsTask is not null && classificationsTask.IsCompletedSuccessfully
                ? classificationsTask.Result.Select(c => classificationAdapter.ToLocalFromId(c)).ToImmutableHashSet()
                : []
        };

        // LoadTransactionsFilterDataReducer stores these sets and marks the state Loaded.
        dispatcher.Dispatch(loadTransactionsFilterDataAction);

        // assets from transactions exists in the standard dictionary
        // we need standard version of those assets for UI
        if (loadTransactionsFilterDataAction.AssetIds.Any())
        {
            dispatcher.Dispatch(new LoadAssetsActionRequest()
            {
                AssetIds = loadTransactionsFilterDataAction.AssetIds
            });
        }

        // scoped user version of assets need to be added to the dictionary for UI purposes
        dispatcher.Dispatch(new LoadUserScopedAssetsActionRequest() { Silent = true });
    }

    /// <summary>
    /// The failure reducer sets LoadingValue to Loaded and keeps the stored sets; the exception and
    /// the handled flag are not used here.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadTransactionsFilterDataRequestAction action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new LoadTransactionsFilterDataRequestActionFailed());
        return ValueTask.CompletedTask;
    }
}
