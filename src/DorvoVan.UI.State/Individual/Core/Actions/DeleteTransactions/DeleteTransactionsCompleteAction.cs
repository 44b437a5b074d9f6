/*
 * Signals that a delete operation finished, with its delete-all flag.
 */
namespace DorvoVan.UI.State.Features.Individual.Core.Actions.DeleteTransactions;
public record DeleteTransactionsCompleteAction(Guid OperationId, bool DeleteAll);
