/*
 * Converts a full report response into the local ReportData model. Year and transaction counts are
 * copied directly, and the nested calculation method is converted by an injected adapter.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;

namespace DorvoVan.UI.State.Features.Individual.Report.Adapters;

using Local = Models.ReportData;
using Remote = API.Clients.ReportService.ReportResponse;

public class ReportDataAdapter : IAdapter<Local, Remote>
{
    /// <summary>
    /// Injected through the constructor and called by ToLocal to turn the response's
    /// CalculationMethod into the local settings model.
    /// </summary>
    private readonly IAdapter<CalculationMethod, API.Clients.ReportService.CalculationMethod>
        _calculationMethodAdapter;

    public ReportDataAdapter(IAdapter<CalculationMethod, API.Clients.ReportService.CalculationMethod>
                                 calculationMethodAdapter)
    {
        _calculationMethodAdapter = calculationMethodAdapter;
    }

    public Local ToLocal(Remote remote)
    {
        // SelectedTimePeriod is always set to OneYear rather than read from the response. Unlike
        // BasicReportInfoAdapter, this leaves Id, ReportStatus and LoadingValue at their defaults.
        var localEntity = new Local
        {
            Year = remote.ReportYear,
            SelectedTimePeriod = Enums.TimePeriod.OneYear,
            TotalTxCount = remote.TotalTxCount,
            TradeCount = remote.TradeCount,
            IncomingCount = remote.IncomingCount,
            OutgoingCount = remote.OutgoingCount,
            CalculationMethod = _calculationMethodAdapter.ToLocal(remote.CalculationMethod),
            SkippedTxCount = remote.SkippedTxCount,
            UnknownTxCount = remote.UnknownTxCount
        };

        return localEntity;
    }

    public Remote ToRemote(Local local)
    {
        throw new NotImplementedException();
    }
}
