/*
 * Turns a transaction-details response from the transactions service into local balance details: a
 * map from asset id to ending balance, with each balance string parsed into a BigDecimal.
 */
using ApiClient = DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using System.Collections.Immutable;
using DorvoVan.Numerics;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters;

public class BalanceDetailsAdapter : IAdapter<WalletBalanceDetails, ApiClient.GetTransactionDetailsResponse> 
{
    /// <summary>
    /// A null balance list gives an empty dictionary. If two entries share an asset id,
    /// ToDictionary throws instead of keeping one of them.
    /// </summary>
    public WalletBalanceDetails ToLocal(ApiClient.GetTransactionDetailsResponse remote)
        => new()
           {
               Balances = remote.Balances is not null
                              ? remote.Balances.ToDictionary(o => o.AssetId, o => BigDecimal.Parse(o.EndingBalance)).ToImmutableDictionary()
                              : ImmutableDictionary<string, BigDecimal>.Empty
           };

    public ApiClient.GetTransactionDetailsResponse ToRemote(WalletBalanceDetails local)
        => throw new NotImplementedException();
}
