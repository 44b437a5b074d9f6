/*
 * Describes a request to load one transaction's capital gains breakdown, given both its id and
 * model.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadCapitalGainsBreakdown;

public record LoadCapitalGainsBreakdownRequest
{
    public long TransactionId { get; init; }
    public Transaction Transaction { get; init; }
}
