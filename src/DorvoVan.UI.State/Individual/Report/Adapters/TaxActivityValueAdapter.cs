using System;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;

namespace DorvoVan.UI.State.Features.Individual.Report.Adapters;

/// <summary>
/// Builds the yearly totals from a tax activity summary. RequiresPurchase is copied as is, so the
/// caller decides what to show when it is set.
/// </summary>
public class
    TaxActivityValueAdapter : IAdapter<TaxActivityValue,
    API.Clients.ReportService.TaxActivitySummaryResponse>
{
    public TaxActivityValue ToLocal(API.Clients.ReportService.TaxActivitySummaryResponse remote)
    {
        return new TaxActivityValue
        {
            Year = remote.TaxYear,
            Gains = remote.TotalGains.ToDouble(),
            Income = remote.TotalIncome.ToDouble(),
            RequiresPurchase = remote.RequiresPurchase
        };
    }

    public API.Clients.ReportService.TaxActivitySummaryResponse ToRemote(TaxActivityValue local)
    {
        throw new NotImplementedException();
    }
}
