/*
 * Links one transaction id to a chosen classification; Classification defaults to null and must be
 * supplied.
 */
using DorvoVan.TransactionModel;

namespace DorvoVan.UI.State.Features.Individual.Classify.Actions.SelectClassification;

public record SelectClassificationAction
{
    public long TransactionId { get; init; }

    public Classification Classification { get; init; } = null!;
}
