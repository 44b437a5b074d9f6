/*
 * Maps transaction price items between the local record and the service model, field by field.
 */
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters;

public class TransactionPriceItemAdapter : IAdapter<TransactionPriceItem, TransactionPriceItemModel>
{
    public TransactionPriceItem ToLocal(TransactionPriceItemModel remote) => new(remote.TransactionId, remote.AssetId,
        remote.HistoricalPrice);

    /// <summary>
    /// A null HistoricalPrice is sent as an empty string. ToLocal passes the value through
    /// unchanged, so it comes back empty, not null.
    /// </summary>
    public TransactionPriceItemModel ToRemote(TransactionPriceItem local) =>
        new()
        {
            TransactionId = local.TransactionId,
            AssetId = local.AssetId,
            HistoricalPrice = local.HistoricalPrice ?? string.Empty
        };
}
