/*
 * Converts price items in both directions between the gRPC client shape and the local model.
 * GrpcHelpers routines handle the decimal price and the timestamp. Reading also keeps a string
 * form of the price, and the price source travels as an optional identifier reference.
 */
using ApiClient = DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using System.Globalization;
using DorvoVan.Grpc.Common;
using DorvoVan.Numerics;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters;

public class PriceItemAdapter : IAdapter<PriceItem, ApiClient.PriceItem>
{
    /// <summary>
    /// PriceValueStr uses the server's ValueStr when present. When ValueStr is null or empty, the
    /// string is rebuilt from the units and nanos parts and formatted with the invariant culture,
    /// so the text does not depend on the user's locale. A missing price source gives a null
    /// identifier.
    /// </summary>
    public PriceItem ToLocal(ApiClient.PriceItem remote)
        => new()
           {
               Price = Helpers.GrpcHelpers.ConvertFromGrpcDecimal(remote.Price),
               PriceValueStr = string.IsNullOrEmpty(remote.Price.ValueStr)
                                   ? DecimalHelper.CreateDecimal(remote.Price.Units, remote.Price.Nanos).ToString(CultureInfo.InvariantCulture)
                                   : remote.Price.ValueStr,
               Timestamp = Helpers.GrpcHelpers.ConvertFromGrpcTimestamp(remote.Timestamp),
               AssetId = remote.AssetId,
               QuoteAssetId = remote.QuoteAssetId,
               PriceSource = remote.PriceSource?.Identifier
           };

    /// <summary>
    /// PriceValueStr is not read here, and only Price goes through ConvertToGrpcDecimal. A local
    /// price source with no value sends a null reference instead of an empty one.
    /// </summary>
    public ApiClient.PriceItem ToRemote(PriceItem local)
        => new()
           {
               AssetId = local.AssetId,
               Timestamp = Helpers.GrpcHelpers.ConvertToGrpcTimestamp(local.Timestamp),
               QuoteAssetId = local.QuoteAssetId,
               Price = Helpers.GrpcHelpers.ConvertToGrpcDecimal(local.Price),
               PriceSource = local.PriceSource.HasValue
                                 ? new ApiClient.PriceSourceReference { Identifier = local.PriceSource.Value }
                                 : null
           };
}
