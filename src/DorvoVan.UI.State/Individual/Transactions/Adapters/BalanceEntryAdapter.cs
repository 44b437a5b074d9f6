using ApiClient = DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.Numerics;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters;

public class BalanceEntryAdapter : IAdapter<BalanceEntry, ApiClient.BalanceEntry>
{
    /// <summary>
    /// This adapter stores a double, while the balance-details adapter keeps a BigDecimal, so very
    /// large or very precise balances can lose digits here.
    /// </summary>
    public BalanceEntry ToLocal(ApiClient.BalanceEntry remote)
        => new()
           {
               AssetId = remote.AssetId,
               EndingBalance = remote.EndingBalance.ToDouble(),
           };

    public ApiClient.BalanceEntry ToRemote(BalanceEntry local)
        => throw new NotImplementedException();
}
