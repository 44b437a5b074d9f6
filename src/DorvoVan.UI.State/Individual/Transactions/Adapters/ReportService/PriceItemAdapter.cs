/*
 * Converts price items between the report-service model and the local model in both directions.
 * Price and timestamp go through the report-service conversion helpers, and a text form of the
 * price is kept alongside the numeric one.
 */
using System.Globalization;
using DorvoVan.Grpc.Common;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Helpers;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters.ReportService;

public class PriceItemAdapter : IAdapter<PriceItem, API.Clients.ReportService.PriceItem>
{
    public PriceItem ToLocal(API.Clients.ReportService.PriceItem remote)
    {
        // Units and nanos are copied into locals because CreateDecimal takes them by ref, which
        // needs assignable variables, and the remote price is left untouched.
        long units = remote.Price.Units;
        long nanos = remote.Price.Nanos;

        // PriceValueStr uses the service's ValueStr when present; otherwise it is rebuilt from
        // units and nanos and formatted with the invariant culture, so the decimal separator does
        // not depend on the user's locale.
        return new PriceItem
        {
            Price = remote.Price.ConvertFromReportServiceGrpcDecimal(),
            PriceValueStr = string.IsNullOrEmpty(remote.Price.ValueStr)
                ? DecimalHelper.CreateDecimal(ref units, ref nanos, false)
                    .ToString(CultureInfo.InvariantCulture)
                : remote.Price.ValueStr,
            Timestamp = remote.Timestamp.ConvertFromReportServiceGrpcTimestamp(),
            AssetId = remote.AssetId,
            QuoteAssetId = remote.QuoteAssetId,
            PriceSource = remote.PriceSource?.Identifier
        };
    }

    /// <summary>
    /// PriceValueStr is not sent back; the remote price comes only from the numeric Price.
    /// </summary>
    public API.Clients.ReportService.PriceItem ToRemote(PriceItem local)
    {
        // A missing local PriceSource becomes a null reference instead of an empty one.
        return new API.Clients.ReportService.PriceItem
        {
            AssetId = local.AssetId,
            Timestamp = local.Timestamp.ConvertToReportServiceGrpcTimestamp(),
            QuoteAssetId = local.QuoteAssetId,
            Price = local.Price.ConvertToReportServiceGrpcDecimal(),
            PriceSource = local.PriceSource is { } value
                ? new API.Clients.ReportService.PriceSourceReference { Identifier = value }
                : null
        };
    }
}
