/*
 * One-way adapter that turns a report-service capital gain into the local model. Cost basis, gain
 * and proceeds each become a value model, with gain mapped to CapitalGains and proceeds to
 * FiatValue.
 */
using System.Linq;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using static DorvoVan.UI.Common.Extensions.StringExtensions;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters.ReportService;

public class TransactionCapitalGainAdapter
    : IAdapter<TransactionCapitalGainsModel, API.Clients.ReportService.TransactionCapitalGain>
{
    public TransactionCapitalGainsModel ToLocal(API.Clients.ReportService.TransactionCapitalGain remote)
    {
        return new TransactionCapitalGainsModel
        {
            CostBasis = new TransactionCapitalGainsValueModel
            {
                Value = remote.CostBasis.ToDouble()
            },
            CapitalGains = new TransactionCapitalGainsValueModel
            {
                Value = remote.Gain.ToDouble()
            },
            FiatValue = new TransactionCapitalGainsValueModel
            {
                Value = remote.Proceeds.ToDouble()
            },
            PotentialReportImpact = remote.MissingCostBasisEntries?.Any() != true
                ? 0
                : remote.MissingCostBasisEntries.Sum(m => m.Gain.ToDouble())
        };
    }

    public API.Clients.ReportService.TransactionCapitalGain ToRemote(TransactionCapitalGainsModel local)
    {
        // Always throws.
        throw new NotSupportedException();
    }
}
