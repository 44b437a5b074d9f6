/*
 * Immutable record naming the transaction id whose details failed to load.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionDetails;

public record LoadTransactionDetailsRequestFailed
{
    public long TransactionId { get; init; }
}
