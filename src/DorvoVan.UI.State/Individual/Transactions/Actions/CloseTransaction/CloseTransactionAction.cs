/*
 * Action naming, by its long id, the single transaction to collapse.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.CloseTransaction
{
    public record CloseTransactionAction
    {
        public long TransactionId { get; init; }
    }
}
