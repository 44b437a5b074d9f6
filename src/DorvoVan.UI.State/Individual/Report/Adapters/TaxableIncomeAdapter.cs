using System;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Report.Models;

namespace DorvoVan.UI.State.Features.Individual.Report.Adapters;

public class
    TaxableIncomeAdapter
    : IAdapter<ReportEntryValues, API.Clients.ReportService.IncomingEntry>
{
    public ReportEntryValues ToLocal(API.Clients.ReportService.IncomingEntry remote)
    {
        // HistoricalPrice is stored as PriceAtDateAcquired, and remote Asset becomes AssetId.
        // CostBasis is set explicitly rather than left to its default.
        var localEntry = new ReportEntryValues
        {
            Id = remote.Id,
            LedgerEntryId = remote.LedgerEntryId,
            Amount = remote.Amount.ToDouble(),
            Timestamp = remote.Timestamp,
            FairMarketValue = remote.FairMarketValue.ToDouble(),
            PriceAtDateAcquired = remote.HistoricalPrice.ToDouble(),
            AssetId = remote.Asset,
            // An income entry carries no cost basis.
            CostBasis = null,
        };

        return localEntry;
    }

    public API.Clients.ReportService.IncomingEntry ToRemote(ReportEntryValues local)
    {
        throw new NotImplementedException();
    }
}
