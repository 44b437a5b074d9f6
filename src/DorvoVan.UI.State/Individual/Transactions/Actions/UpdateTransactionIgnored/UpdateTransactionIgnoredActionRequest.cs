/*
 * Request to set a transaction's ignored flag; its handler reports a success flag and message
 * through Result.
 */
using System.Threading.Tasks;
using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.UpdateTransactionIgnored;

public record UpdateTransactionIgnoredActionRequest(
    long TransactionId,
    bool Ignored,
    bool ActiveNotIgnoredFilter
) : IActionResult<(bool Success, string Message)>
{
    /// <summary>
    /// Each request gets its own completion source for callers to await.
    /// </summary>
    public TaskCompletionSource<(bool Success, string Message)> Result { get; init; } = new();
}
