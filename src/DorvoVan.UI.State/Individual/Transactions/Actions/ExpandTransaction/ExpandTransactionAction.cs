/*
 * Signals that the given transaction should be marked expanded and its detail data loaded.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.ExpandTransaction;

public record ExpandTransactionAction
{
    public Transaction Transaction { get; init; }
}
