/*
 * Request to save a description for the given transaction, with a per-request completion source
 * that reports success.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.SaveTransactionDescription;

public record SaveTransactionDescriptionRequestAction : IActionResult<bool>
{
    public required Transaction Transaction { get; init; }

    /// <summary>
    /// Each instance gets its own TaskCompletionSource, so whoever dispatches the request can await
    /// Result.Task for the boolean outcome.
    /// </summary>
    public TaskCompletionSource<bool> Result { get; init; } = new TaskCompletionSource<bool>();
}
