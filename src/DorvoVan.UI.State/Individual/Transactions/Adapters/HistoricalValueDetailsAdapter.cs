/*
 * Pulls the historical prices out of a transaction-details response into a local map from asset id
 * to price, parsing each price string into a BigDecimal.
 */
using ApiClient = DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using System.Collections.Immutable;
using DorvoVan.Numerics;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters;

public class HistoricalValueDetailsAdapter : IAdapter<HistoricalValueDetails, ApiClient.GetTransactionDetailsResponse> 
{
    /// <summary>
    /// Works like the balance-details adapter: a null price list becomes an empty map, and two
    /// prices for the same asset id make ToDictionary throw.
    /// </summary>
    public HistoricalValueDetails ToLocal(ApiClient.GetTransactionDetailsResponse remote)
        => new()
           {
               Prices = remote.Prices is not null
                            ? remote.Prices.ToDictionary(o => o.AssetId, o => BigDecimal.Parse(o.Price)).ToImmutableDictionary()
                            : ImmutableDictionary<string, BigDecimal>.Empty
           };

    public ApiClient.GetTransactionDetailsResponse ToRemote(HistoricalValueDetails local)
        => throw new NotImplementedException();
}
