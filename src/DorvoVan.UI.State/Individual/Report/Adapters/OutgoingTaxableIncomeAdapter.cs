/*
 * Converts an outgoing entry from the report service into local ReportEntryValues. Amount, fair
 * market value and cost basis become doubles, and the remote Asset field becomes AssetId.
 */
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.Common.Extensions;

namespace DorvoVan.UI.State.Features.Individual.Report.Adapters;

public class OutgoingTaxableIncomeAdapter : IAdapter<ReportEntryValues, OutgoingEntry>
{
    public ReportEntryValues ToLocal(OutgoingEntry remote) =>
        new()
        {
            Id = remote.Id,
            Amount = remote.Amount.ToDouble(),
            Timestamp = remote.Timestamp,
            FairMarketValue = remote.FairMarketValue.ToDouble(),
            CostBasis = string.IsNullOrEmpty(remote.CostBasis) ? null : remote.CostBasis.ToDouble(),
            AssetId = remote.Asset,
            LedgerEntryId = remote.LedgerEntryId
        };

    public OutgoingEntry ToRemote(ReportEntryValues local)
    {
        throw new NotImplementedException();
    }
}
