/*
 * Request action for one account's auth status; a caller can await Result, which
 * GetAuthStatusEffect completes.
 */
using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.GetAuthStatus;

public record GetAuthStatusActionRequest : IActionResult<bool>
{
    public Guid AccountId { get; init; }

    public TaskCompletionSource<bool> Result { get; init; } = new TaskCompletionSource<bool>();
}
