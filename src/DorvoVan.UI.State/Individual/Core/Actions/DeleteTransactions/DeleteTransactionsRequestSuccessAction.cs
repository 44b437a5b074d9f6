/*
 * Carries the started operation's id and the ids it targets.
 */
namespace DorvoVan.UI.State.Features.Individual.Core.Actions.DeleteTransactions;
public record DeleteTransactionsRequestSuccessAction(Guid OperationId, List<long>? TransactionsIds);
