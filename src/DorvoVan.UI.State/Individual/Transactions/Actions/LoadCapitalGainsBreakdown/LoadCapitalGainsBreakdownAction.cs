/*
 * Carries a loaded capital gains breakdown, inheriting all its members, tagged with its
 * transaction id.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadCapitalGainsBreakdown;

public record LoadCapitalGainsBreakdownAction : CapitalGainsBreakdown
{
    public long TransactionId { get; init; }
}
