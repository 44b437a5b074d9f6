/*
 * Action record pairing one transaction id with a classification; its Result defaults to a fresh
 * TaskCompletionSource that dispatching code can await for a boolean outcome.
 */
using DorvoVan.TransactionModel;
using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Classify.Actions.SaveClassifiedTransactions;

public record SaveClassifiedTransactionsAction : IActionResult<bool>
{
    public required long TransactionId { get; init; }
    public required Classification Classification { get; init; }
    public TaskCompletionSource<bool> Result { get; init; } = new();
}
