/*
 * Converts the service's transaction shape to and from the local TransactionBase. ToLocal resolves
 * the classification and protocol identifiers into local values and turns the keyed record and
 * price dictionaries into immutable collections. It also stamps each record with its dictionary
 * key as InitialIndex, and ToRemote uses that index to rebuild the record dictionary.
 */
using System.Collections.Immutable;
using System.Linq;
using DorvoVan.TransactionModel;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Adapters.Extensions;
using BlockchainProtocols = DorvoVan.Blockchain.Protocols;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters;

using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using TransactionsService = DorvoVan.UI.API.Clients.TransactionsService;

public class TransactionBaseAdapter : IAdapter<TransactionBase, TransactionsService.Transaction>
{
    private readonly IAdapter<TransactionRecord, Record> _recordAdapter;
    private readonly IAdapter<PriceItem, TransactionsService.PriceItem> _priceItemAdapter;
    private readonly IAdapter<Classification, ClassificationReference> _classificationAdapter;

    public TransactionBaseAdapter(
        IAdapter<TransactionRecord, Record> recordAdapter,
        IAdapter<PriceItem, TransactionsService.PriceItem> priceItemAdapter,
        IAdapter<Classification, ClassificationReference> classificationAdapter)
    {
        _recordAdapter = recordAdapter;
        _priceItemAdapter = priceItemAdapter;
        _classificationAdapter = classificationAdapter;
    }

    public TransactionBase ToLocal(TransactionsService.Transaction remote)
    {
        // Protocol stays default when the remote has no identifier. Otherwise SingleOrDefault
        // looks for the matching protocol in Protocols.All, giving default if none matches and
        // throwing if several do. The price dictionary keys are dropped and the items go into a
        // hash set, so equal items collapse into one.
        return new TransactionBase
        {
            Id = remote.Id,
            BlockchainTransactionId = remote.BlockchainTransactionId,
            PlatformTransactionId = remote.PlatformTransactionId,
            ReferenceId = remote.ReferenceId,
            Classification = _classificationAdapter.ToLocalFromId(remote.Classification.Identifier),
            Records = remote.Records.Select(o => _recordAdapter.ToLocal(o.Value) with { InitialIndex = o.Key }).ToImmutableList(),
            Protocol = remote.Protocol?.Identifier is not null ?
                BlockchainProtocols.Protocols.All.SingleOrDefault(r => r.Value == remote.Protocol.Identifier) :
                default,
            HistoricalPrices = remote.HistoricalPrices.Values.Select(h => _priceItemAdapter.ToLocal(h)).ToImmutableHashSet(),
            Description = remote.Description,
            Metadata = remote.Metadata.ToImmutableDictionary()
        };
    }

    public TransactionsService.Transaction ToRemote(TransactionBase local)
    {
        var classificationReference = _classificationAdapter.ToClassificationReference(local.Classification);

        // Records are keyed by InitialIndex and prices by AssetId, so two records sharing an
        // index, or two prices sharing an asset, make ToDictionary throw ArgumentException. A null
        // HistoricalPrices stays null, and only the fields set here are sent.
        return new TransactionsService.Transaction
        {
            Id = local.Id,
            Classification = classificationReference,
            Records = local.Records.ToDictionary(o => o.InitialIndex, o => _recordAdapter.ToRemote(o)),
            HistoricalPrices = local.HistoricalPrices?.ToDictionary(o => o.AssetId, o => _priceItemAdapter.ToRemote(o)),
            Description = local.Description,
            Metadata = local.Metadata
        };
    }
}
