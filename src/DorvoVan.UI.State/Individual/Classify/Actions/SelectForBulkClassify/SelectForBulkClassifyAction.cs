/*
 * Carries the transaction id whose bulk-selection membership is toggled.
 */
using DorvoVan.TransactionModel;

namespace DorvoVan.UI.State.Features.Individual.Classify.Actions.SelectForBulkClassify;

public record SelectForBulkClassifyAction
{
    public long TransactionId { get; init; }
}
