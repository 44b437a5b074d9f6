/*
 * Fetches transaction warnings for the current individual and turns them into immutable sets and
 * maps for TransactionWarningsState. HandleRequestAsync calls the service, merges the transaction
 * ids from missing cost basis and historical price warnings, and dispatches
 * LoadTransactionWarningsSucceededAction. It then requests asset details for any assets missing a
 * cost basis. OnError dispatches LoadTransactionWarningsRequestFailed instead.
 */
using System.Collections.Immutable;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Global.Assets.Actions.LoadAssets;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionWarnings;

public class LoadTransactionWarningsEffect(
    IIndividualProvider individualProvider,
    TransactionsServiceClient client,
    IApiRequestErrorHandler apiRequestErrorHandler)
    : IApiEffect<LoadTransactionWarningsActionRequest>
{
    private readonly IIndividualProvider _individualProvider = individualProvider;
    private readonly TransactionsServiceClient _client = client;
    private IApiRequestErrorHandler _apiRequestErrorHandler = apiRequestErrorHandler;
    public IApiRequestErrorHandler ApiRequestErrorHandler => _apiRequestErrorHandler;

    public async Task HandleRequestAsync(
        LoadTransactionWarningsActionRequest action,
        IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();

        var transactionWarningsResult = await _client.TransactionsWarningsAsync(individualId);

        // Starts empty, so a result with neither list yields an empty set.
        var historicalPriceIds = ImmutableHashSet<long>.Empty;
        // With both lists present, their transaction ids are unioned and the set drops repeats,
        // e.g. cost basis ids 1, 2 and price warning ids 2, 3 give {1, 2, 3}.
        if (transactionWarningsResult is
            { HistoricalPriceWarningItems: not null, MissingCostBasisIds: not null })
        {
            historicalPriceIds = transactionWarningsResult.MissingCostBasisIds
                .Concat(transactionWarningsResult.HistoricalPriceWarningItems.Select(h => h.TransactionId))
                .ToImmutableHashSet();
        }
        else if (transactionWarningsResult.HistoricalPriceWarningItems is not null)
        {
            // When only one list is present, that list alone supplies the ids.
            historicalPriceIds = transactionWarningsResult.HistoricalPriceWarningItems
                .Select(h => h.TransactionId)
                .ToImmutableHashSet();
        }
        else if (transactionWarningsResult.MissingCostBasisIds is not null)
        {
            historicalPriceIds = transactionWarningsResult.MissingCostBasisIds
                .ToImmutableHashSet();
        }

        // MissingHistoricalPriceIds maps each warning's TransactionId to its asset ids and is
        // empty when the list is null or empty; ToImmutableDictionary rejects duplicate keys, so
        // each TransactionId must appear once. MinNegativeBalanceIds holds the missing-cost-basis
        // transaction ids.
        var loadTransactionWarningsAction = new LoadTransactionWarningsSucceededAction
        {
            MissingHistoricalPriceIds = transactionWarningsResult.HistoricalPriceWarningItems is { Count: not 0 }
                ? transactionWarningsResult.HistoricalPriceWarningItems
                    .ToImmutableDictionary<PriceWarningItem, long, IImmutableSet<string>>(
                        h => h.TransactionId,
                        h => h.AssetIds.ToImmutableHashSet())
                : ImmutableDictionary<long, IImmutableSet<string>>.Empty,
            MinNegativeBalanceIds =
                transactionWarningsResult.MissingCostBasisIds?.ToImmutableHashSet() ?? ImmutableHashSet<long>.Empty,
            LedgerVersion = transactionWarningsResult.LedgerVersion,
            DistinctIds = historicalPriceIds,
            AssetIdsWithMissingBasis = transactionWarningsResult.MissingCostBasisAssetIds.ToImmutableHashSet()
        };
        dispatcher.Dispatch(loadTransactionWarningsAction);

        // The asset request is dispatched after the warnings action and uses the unfiltered asset
        // id set, including fiat ids that the succeeded reducer drops.
        if (transactionWarningsResult.MissingCostBasisAssetIds.Any())
        {
            dispatcher.Dispatch(
                new LoadAssetsActionRequest { AssetIds = loadTransactionWarningsAction.AssetIdsWithMissingBasis }
            );
        }
    }

    public ValueTask OnError(
        ApiException ex,
        bool wasErrorCodeHandled,
        LoadTransactionWarningsActionRequest action,
        IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new LoadTransactionWarningsRequestFailed());

        return ValueTask.CompletedTask;
    }
}
