/*
 * Supplies classification options for a transaction, the expected shape for a classification id,
 * and merge hints for a classification.
 */
using DorvoVan.TransactionModel;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Classify.Services.Abstractions;

public interface IClassificationProvider
{
    /// <summary>
    /// By default, generic options are left out and the transaction's own classification is
    /// removed, unless the flags say otherwise.
    /// </summary>
    ISet<Classification> GetClassifications(Transaction transaction, bool includeGeneric = false,
        bool removeTransactionClassification = true);

    ClassificationShape GetExpectedClassificationShapeForId(int classificationId);

    IEnumerable<Classification> GetMergeHintsForClassification(Classification classification);
}
