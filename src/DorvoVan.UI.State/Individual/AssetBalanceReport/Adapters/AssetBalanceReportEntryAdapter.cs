/*
 * Converts a transactions-service balance report entry into the local model, keeping its
 * transaction id and turning the calculated balance into a double. The conversion runs only from
 * remote to local, since ToRemote throws.
 */
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Models;
using RemoteAssetBalanceReportEntry = DorvoVan.UI.API.Clients.TransactionsService.AssetBalanceReportEntry;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Adapters;

public class AssetBalanceReportEntryAdapter : IAdapter<AssetBalanceReportEntry, RemoteAssetBalanceReportEntry>
{
    public AssetBalanceReportEntry ToLocal(RemoteAssetBalanceReportEntry remote)
    {
        return new AssetBalanceReportEntry
        {
            TransactionId     = remote.TransactionId,
            CalculatedBalance = remote.CalculatedBalance.ToDouble()
        };
    }

    public RemoteAssetBalanceReportEntry ToRemote(AssetBalanceReportEntry local)
    {
        // Any caller that needs the remote shape gets NotSupportedException.
        throw new NotSupportedException();
    }
}
