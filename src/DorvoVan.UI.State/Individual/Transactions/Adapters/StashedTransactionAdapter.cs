/*
 * Maps a stashed transaction from the transactions service into the local model. It copies the
 * identifiers and timestamps and hands the embedded transaction model to the injected
 * base-transaction adapter; the reverse direction is not supported.
 */
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using System;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters;

using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using TransactionsService = DorvoVan.UI.API.Clients.TransactionsService;

public class StashedTransactionAdapter : IAdapter<StashedTransaction, TransactionsService.StashedTransaction>
{
    private readonly IAdapter<TransactionBase, TransactionsService.Transaction> _transactionBaseAdapter;

    public StashedTransactionAdapter(
        IAdapter<TransactionBase, TransactionsService.Transaction> transactionBaseAdapter)
    {
        _transactionBaseAdapter = transactionBaseAdapter;
    }

    /// <summary>
    /// The nested Model goes through the injected TransactionBase adapter, so its records,
    /// classification and prices are converted the same way as any other TransactionBase.
    /// </summary>
    public StashedTransaction ToLocal(TransactionsService.StashedTransaction remote) =>
        new()
        {
            Id = remote.Id,
            ImportDetailId = remote.ImportDetailId,
            IndividualId = remote.IndividualId,
            MergedTransactionId = remote.MergedTransactionId,
            Transaction = _transactionBaseAdapter.ToLocal(remote.Model),
            Created = remote.Created,
            Updated = remote.Updated,
        };

    public TransactionsService.StashedTransaction ToRemote(StashedTransaction local)
        => throw new NotSupportedException();
}
