/*
 * One-way adapter that converts a report-service portfolio data object into local gain and income
 * values; ToRemote is not supported.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using static DorvoVan.UI.Common.Extensions.StringExtensions;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters.ReportService;

public class TransactionPortfolioDataAdapter : IAdapter<TransactionPortfolioData, API.Clients.ReportService.TransactionPortfolioData>
{
    public TransactionPortfolioData ToLocal(API.Clients.ReportService.TransactionPortfolioData remote)
    {
        return new TransactionPortfolioData
        {
            Gain = remote?.Gain?.ToDouble(),
            Income = remote?.Income?.ToDouble()
        };
    }

    public API.Clients.ReportService.TransactionPortfolioData ToRemote(TransactionPortfolioData local)
    {
        throw new NotSupportedException();
    }
}
