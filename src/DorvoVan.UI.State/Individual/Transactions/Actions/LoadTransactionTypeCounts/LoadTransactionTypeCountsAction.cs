/*
 * Carries type counts fetched by the effect; defaults to an empty TransactionTypeCounts instance.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionTypeCounts;

public record LoadTransactionTypeCountsAction
{
    public TransactionTypeCounts TransactionTypeCounts { get; init; } = new();
}
