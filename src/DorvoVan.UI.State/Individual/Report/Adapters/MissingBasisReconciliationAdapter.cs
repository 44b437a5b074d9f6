/*
 * Maps a single capital gain from the report service into the local MissingBasisReconciliation
 * model. The ids, sale date, reconciled amount, potential report impact and asset id are carried
 * over.
 */
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using Local = DorvoVan.UI.State.Features.Individual.Report.Models.MissingBasisReconciliation;
using Remote = DorvoVan.UI.API.Clients.ReportService.CapitalGain;
using DorvoVan.UI.Common.Extensions;

namespace DorvoVan.UI.State.Features.Individual.Report.Adapters;

public class MissingBasisReconciliationAdapter : IAdapter<Local, Remote>
{
    public Local ToLocal(Remote remote)
    {
        var localEntity = new Local
        {
            Id = remote.Id,
            LedgerEntryId = remote.LedgerEntryId,
            Timestamp = remote.DateSold,
            AmountReconciled = remote.Amount.ToDouble(),
            PotentialReportImpact = remote.GainLoss.ToDouble(),
            AssetId = remote.AssetId
        };

        return localEntity;
    }

    public Remote ToRemote(Local local)
    {
        throw new NotImplementedException();
    }
}
