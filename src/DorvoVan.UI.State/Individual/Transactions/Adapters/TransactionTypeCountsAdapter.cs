/*
 * Copies transaction type counts from the service into the local model, one way only. The
 * service's Unmapped count becomes Uncategorized, and the other counts keep their names.
 */
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using System;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters;

using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using TransactionsService = DorvoVan.UI.API.Clients.TransactionsService;

public class TransactionTypeCountsAdapter : IAdapter<TransactionTypeCounts, TransactionsService.TransactionTypeCounts>
{
    public TransactionTypeCounts ToLocal(TransactionsService.TransactionTypeCounts remote) => new()
    {
        Deposits = remote.Deposits,
        Trades = remote.Trades,
        Uncategorized = remote.Unmapped,
        Withdrawals = remote.Withdrawals,
    };

    /// <summary>
    /// Counts are only read, so the reverse mapping throws.
    /// </summary>
    public TransactionsService.TransactionTypeCounts ToRemote(TransactionTypeCounts local) => throw new NotSupportedException();
}
