/*
 * Request action carrying the required new email and a TaskCompletionSource that the effect
 * completes with true on success or false on failure.
 */
using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.User.Core.Actions.UpdateUserEmail;

public record UpdateUserEmailActionRequest : IActionResult<bool>
{
    public required string Email { get; init; }
    public TaskCompletionSource<bool> Result { get; init; } = new();
}
