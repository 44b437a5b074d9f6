/*
 * Copies a remote missing-price notice, made of a transaction id and a timestamp, into the local
 * model field by field.
 */
using ApiClient = DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters;

public class MissingAssetPriceInfoAdapter : IAdapter<MissingAssetPriceInfo, ApiClient.MissingAssetPriceInfo> 
{
    /// <summary>
    /// Both fields are assigned directly, with no GrpcHelpers conversion, unlike the timestamp
    /// handling in the price-item adapter.
    /// </summary>
    public MissingAssetPriceInfo ToLocal(ApiClient.MissingAssetPriceInfo remote)
        => new()
           {
               TransactionId = remote.TransactionId,
               Timestamp = remote.Timestamp
           };

    public ApiClient.MissingAssetPriceInfo ToRemote(MissingAssetPriceInfo local)
        => throw new NotImplementedException();
}
