/*
 * Converts transaction records between the transactions service client's Record and the local
 * TransactionRecord. ToLocal keeps the amount twice: as a decimal, and as a string that is the
 * service's ValueStr, or is rebuilt from units and nanos with invariant culture when ValueStr is
 * empty. ToRemote sends only that string form of the amount.
 */
using ApiClient = DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using System.Globalization;
using DorvoVan.Grpc.Common;
using DorvoVan.Numerics;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters;

public class RecordAdapter : IAdapter<TransactionRecord, ApiClient.Record>
{
    /// <summary>
    /// Tag and each entry in Tags are cast by numeric value, so both enum types must keep matching
    /// values. HistoricalPriceOverride always starts as null.
    /// </summary>
    public TransactionRecord ToLocal(ApiClient.Record remote)
        => new()
           {
               Asset = remote.AssetId,
               Amount = Helpers.GrpcHelpers.ConvertFromGrpcDecimal(remote.Amount),
               AmountValueStr = string.IsNullOrEmpty(remote.Amount.ValueStr)
                                    ? DecimalHelper.CreateDecimal(remote.Amount.Units, remote.Amount.Nanos).ToString(CultureInfo.InvariantCulture)
                                    : remote.Amount.ValueStr,
               Tag = (UI.Common.Enums.Tag)remote.Tag,
               Tags = remote.Tags.Cast<Common.Enums.Tag>().ToHashSet(),
               Timestamp = Helpers.GrpcHelpers.ConvertFromGrpcTimestamp(remote.Timestamp),
               BlockchainRecordId = remote.BlockchainRecordId,
               PlatformRecordId = remote.PlatformRecordId,
               HistoricalPriceOverride = null,
               OtherAddress = remote.OtherAddress,
               WalletId =remote.WalletId,
               Metadata = remote.Metadata
           };

    /// <summary>
    /// Amount is rebuilt from AmountValueStr alone, so a changed Amount decimal with an unchanged
    /// string goes back with the old value. HistoricalPriceOverride is not sent.
    /// </summary>
    public ApiClient.Record ToRemote(TransactionRecord local)
        => new()
           {
               AssetId = local.Asset,
               Amount = new ApiClient.Decimal { ValueStr = local.AmountValueStr },
               Tag = (ApiClient.Tag)local.Tag,
               Tags = local.Tags.Cast<ApiClient.Tag>().ToList(),
               Timestamp = Helpers.GrpcHelpers.ConvertToGrpcTimestamp(local.Timestamp),
               BlockchainRecordId = local.BlockchainRecordId,
               PlatformRecordId = local.PlatformRecordId,
               OtherAddress = local.OtherAddress,
               WalletId = local.WalletId,
               Metadata = local.Metadata
           };
}
