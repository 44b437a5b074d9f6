/*
 * Extension methods on the classification adapter that turn a numeric classification ID into a
 * Classification from Classifications.All, and a Classification into a ClassificationReference
 * carrying its Value.
 */
using System;
using System.Linq;
using DorvoVan.TransactionModel;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters.Extensions;

public static class ClassificationAdapterExtensions
{
    public static Classification ToLocalFromId(
        this IAdapter<Classification, ClassificationReference> adapter,
        int classificationId)
    {
        // SingleOrDefault also throws if two entries share this value, so values in
        // Classifications.All must be unique.
        var classification = Classifications.All.SingleOrDefault(c => c.Value == classificationId);
        // An unknown ID throws here rather than returning null.
        if (classification is null)
        {
            throw new InvalidOperationException("The classification ID is invalid.");
        }

        return classification;
    }

    public static ClassificationReference ToClassificationReference(
        this IAdapter<Classification, ClassificationReference> adapter,
        Classification classification)
    {
        return new ClassificationReference { Identifier = classification.Value };
    }
}
