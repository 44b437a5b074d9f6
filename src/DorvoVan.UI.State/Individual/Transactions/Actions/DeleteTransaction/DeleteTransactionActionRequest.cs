/*
 * Request naming the transaction id to delete, with a per-action source that the effect completes
 * with a success flag and a message.
 */
using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.DeleteTransaction;

public record DeleteTransactionActionRequest(long TransactionId) : IActionResult<(bool success, string message)>
{
    public TaskCompletionSource<(bool success, string message)> Result { get; init; } = new();
}
