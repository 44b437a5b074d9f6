/*
 * Maps a grouped capital gain from the report service into the local MissingBasisReconciliation
 * model. Amount becomes AmountReconciled, GainLoss becomes PotentialReportImpact, and the asset id
 * is copied.
 */
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using Local = DorvoVan.UI.State.Features.Individual.Report.Models.MissingBasisReconciliation;
using Remote = DorvoVan.UI.API.Clients.ReportService.GroupedCapitalGain;
using DorvoVan.UI.Common.Extensions;

namespace DorvoVan.UI.State.Features.Individual.Report.Adapters;

public class GroupedMissingBasisReconciliationAdapter : IAdapter<Local, Remote>
{
    public Local ToLocal(Remote remote)
    {
        // Unlike MissingBasisReconciliationAdapter, this leaves Id, LedgerEntryId and Timestamp at
        // their defaults.
        var localEntity = new Local
        {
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
