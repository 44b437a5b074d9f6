/*
 * Reports a failed delete, optionally naming its operation and scope.
 */
namespace DorvoVan.UI.State.Features.Individual.Core.Actions.DeleteTransactions;
public record DeleteTransactionsRequestFailedAction(Guid? OperationId = null, bool? DeleteAll = null);
