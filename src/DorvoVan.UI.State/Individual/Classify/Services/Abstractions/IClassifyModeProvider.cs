/*
 * Answers classify-mode questions. For a single transaction it reports whether it is selected or
 * classifiable. For groups of transactions keyed by long id, it gives bulk options, ignore and
 * include permissions, and merge classifications.
 */
using System.Collections.Immutable;
using DorvoVan.TransactionModel;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Classify.Services.Abstractions;

public interface IClassifyModeProvider
{
    bool TransactionIsSelected(Transaction transaction);
    bool TransactionIsClassifiable(Transaction transaction);

    ISet<Classification> BulkClassificationOptionsByTransaction(
        IImmutableDictionary<long, Transaction> transactionsById);

    /// <summary>
    /// This variant builds bulk options from an immutable set of classifications instead of a
    /// transaction map.
    /// </summary>
    ISet<Classification> BulkClassificationOptionsByFilter(IImmutableSet<Classification> classifications);
    bool CanIgnoreSelectedTransactions(IImmutableDictionary<long, Transaction> transactionsById);
    bool CanIncludeSelectedTransactions(IImmutableDictionary<long, Transaction> transactionsById);
    ISet<Classification> GetMergeTransactionsClassifications(IImmutableDictionary<long, Transaction> transactions);
}
