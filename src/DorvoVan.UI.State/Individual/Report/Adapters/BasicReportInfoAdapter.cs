/*
 * Converts a basic report summary from the report service into the local ReportData model. It
 * copies the report id, year and transaction counts, and casts the remote status onto the local
 * ReportStatus enum.
 */
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Report.Adapters;

public class BasicReportInfoAdapter : IAdapter<ReportData, BasicReportInfoDTO>
{
    public ReportData ToLocal(BasicReportInfoDTO remote)
    {
        // LoadingValue is set to Unloaded here rather than taken from the remote object. The
        // status cast keeps the underlying number, so a remote status becomes whichever local
        // ReportStatus member has that same number.
        var localEntity = new ReportData
        {
            Id = remote.ReportId,
            Year = remote.Year,
            ReportStatus = (Enums.ReportStatus)remote.Status,
            LoadingValue = LoadingValue.Unloaded,
            TotalTxCount = remote.TotalTxCount,
            TradeCount = remote.TradeCount,
            IncomingCount = remote.IncomingTxCount,
            OutgoingCount = remote.OutgoingTxCount,
            SkippedTxCount = remote.SkippedTxCount,
            UnknownTxCount = remote.UnknownTxCount
        };
        return localEntity;
    }

    public BasicReportInfoDTO ToRemote(ReportData local)
    {
        throw new NotImplementedException();
    }
}
