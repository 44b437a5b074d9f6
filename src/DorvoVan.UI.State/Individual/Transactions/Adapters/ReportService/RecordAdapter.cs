/*
 * Converts transaction records in both directions between the report-service Record and the local
 * TransactionRecord. Amount and timestamp go through the report-service conversion helpers, and
 * tags are cast between the two enum types by their numeric values, so both enums must keep
 * matching values.
 */
using System.Linq;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Helpers;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters.ReportService;

public class RecordAdapter
    : IAdapter<TransactionRecord, API.Clients.ReportService.Record>
{
    public TransactionRecord ToLocal(API.Clients.ReportService.Record remote)
    {
        // HistoricalPriceOverride is always reset to null here and is not sent back in ToRemote.
        return new TransactionRecord
        {
            Asset = remote.AssetId,
            Amount = remote.Amount.ConvertFromReportServiceGrpcDecimal(),
            Tag = (UI.Common.Enums.Tag)remote.Tag,
            Tags = remote.Tags.Cast<DorvoVan.UI.Common.Enums.Tag>().ToHashSet(),
            Timestamp = remote.Timestamp.ConvertFromReportServiceGrpcTimestamp(),
            BlockchainRecordId = remote.BlockchainRecordId,
            PlatformRecordId = remote.PlatformRecordId,
            HistoricalPriceOverride = null,
            OtherAddress = remote.OtherAddress,
            Metadata = remote.Metadata
        };
    }

    public API.Clients.ReportService.Record ToRemote(TransactionRecord local)
    {
        // Tags go back out as a list in the set's enumeration order.
        return new API.Clients.ReportService.Record
        {
            AssetId = local.Asset,
            Amount = local.Amount.ConvertToReportServiceGrpcDecimal(),
            Tag = (API.Clients.ReportService.Tag)local.Tag,
            Tags = local.Tags.Cast<API.Clients.ReportService.Tag>().ToList(),
            Timestamp = local.Timestamp.ConvertToReportServiceGrpcTimestamp(),
            BlockchainRecordId = local.BlockchainRecordId,
            PlatformRecordId = local.PlatformRecordId,
            OtherAddress = local.OtherAddress,
            Metadata = local.Metadata
        };
    }
}
