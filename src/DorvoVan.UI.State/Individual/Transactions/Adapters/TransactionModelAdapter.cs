/*
 * Builds the request-side TransactionModel from a local Transaction. It sends only the
 * classification identifier, the price items, the records keyed by InitialIndex and the
 * description; reading a model back is not supported.
 */
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using System;
using System.Linq;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters;

using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using TransactionsService = DorvoVan.UI.API.Clients.TransactionsService;

public class TransactionModelAdapter : IAdapter<Transaction, TransactionsService.TransactionModel>
{
    private readonly IAdapter<TransactionRecord, Record> _recordAdapter;
    private readonly IAdapter<PriceItem, TransactionsService.PriceItem> _priceItemAdapter;

    public TransactionModelAdapter(
        IAdapter<TransactionRecord, Record> recordAdapter,
        IAdapter<PriceItem, TransactionsService.PriceItem> priceItemAdapter)
    {
        _recordAdapter = recordAdapter;
        _priceItemAdapter = priceItemAdapter;
    }

    public Transaction ToLocal(TransactionsService.TransactionModel remote) => throw new NotSupportedException();

    /// <summary>
    /// Price items are keyed by their position in enumeration rather than by asset, so three prices
    /// get the keys "0", "1" and "2". A null HistoricalPrices stays null, and duplicate
    /// InitialIndex values make the record ToDictionary throw.
    /// </summary>
    public TransactionsService.TransactionModel ToRemote(Transaction local) => new()
    {
        Classification = new()
        {
            Identifier = local.Classification.Value,
        },
        HistoricalPrices = local.HistoricalPrices?.Select((x, i) => new { Item = _priceItemAdapter.ToRemote(x), Index = i })
            .ToDictionary(x => x.Index.ToString(), x => x.Item),
        Records = local.Records.ToDictionary(x => x.InitialIndex, x => _recordAdapter.ToRemote(x)),
        Description = local.Description
    };
}
