using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.Common.Extensions;

namespace DorvoVan.UI.State.Features.Individual.Report.Adapters;

public class CapitalGainAdapter : IAdapter<CapitalGain, API.Clients.ReportService.CapitalGain>
{
    /// <summary>
    /// Amounts arrive as strings and become doubles here, which can lose precision on very long
    /// decimals; Id and LedgerEntryId are copied separately because one capital gain row can differ
    /// from its ledger entry.
    /// </summary>
    public CapitalGain ToLocal(API.Clients.ReportService.CapitalGain remote) => new()
    {
        Id = remote.Id,
        LedgerEntryId = remote.LedgerEntryId,
        Amount = remote.Amount.ToDouble(),
        DateAcquired = remote.DateAcquired,
        DateSold = remote.DateSold,
        CostBasis = remote.CostBasis.ToDouble(),
        Proceeds = remote.Proceeds.ToDouble(),
        GainLoss = remote.GainLoss.ToDouble(),
        AssetId = remote.AssetId
    };

    public API.Clients.ReportService.CapitalGain ToRemote(CapitalGain local)
    {
        throw new NotImplementedException();
    }
}
