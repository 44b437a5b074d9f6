/*
 * Builds the report-service transaction model from a local transaction, delegating each record and
 * each historical price to the injected record and price-item adapters; the reverse direction is
 * not supported.
 */
using System.Linq;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters.ReportService;

public class TransactionModelAdapter
    : IAdapter<Transaction, API.Clients.ReportService.TransactionModel>
{
    private readonly IAdapter<TransactionRecord, API.Clients.ReportService.Record> _recordAdapter;
    private readonly IAdapter<PriceItem, API.Clients.ReportService.PriceItem> _priceItemAdapter;

    public TransactionModelAdapter(IAdapter<TransactionRecord, API.Clients.ReportService.Record> recordAdapter,
        IAdapter<PriceItem, API.Clients.ReportService.PriceItem> priceItemAdapter)
    {
        _recordAdapter = recordAdapter;
        _priceItemAdapter = priceItemAdapter;
    }

    public Transaction ToLocal(API.Clients.ReportService.TransactionModel remote)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// The classification is sent as a reference holding its numeric Value.
    /// </summary>
    public API.Clients.ReportService.TransactionModel ToRemote(Transaction local)
    {
        return new API.Clients.ReportService.TransactionModel
        {
            Classification = new API.Clients.ReportService.ClassificationReference
            {
                Identifier = local.Classification.Value
            },
            HistoricalPrices = local.HistoricalPrices?
                .Select((x, i) => new { Item = _priceItemAdapter.ToRemote(x), Index = i })
                .ToDictionary(x => x.Index.ToString(), x => x.Item),
            Records = local.Records.ToDictionary(
                keySelector: o => o.InitialIndex,
                elementSelector: o => _recordAdapter.ToRemote(o)),
            Metadata = local.Metadata
        };
    }
}
