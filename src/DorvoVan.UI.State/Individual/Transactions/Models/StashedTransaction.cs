/*
 * Immutable record of a transaction stashed under another, tying it to an individual, an import
 * detail and a merged transaction id.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record StashedTransaction
{
    public long Id { get; init; }
    public Guid IndividualId { get; init; }
    /// <summary>
    /// May be null; Transaction.AllTransactionBases skips such entries.
    /// </summary>
    public TransactionBase? Transaction { get; init; }
    public Guid ImportDetailId { get; init; }
    public long MergedTransactionId { get; init; }
    public DateTimeOffset Created { get; init; }
    public DateTimeOffset? Updated { get; init; }
}
