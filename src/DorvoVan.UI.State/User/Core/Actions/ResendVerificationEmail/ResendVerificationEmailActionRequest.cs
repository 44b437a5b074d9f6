/*
 * Request action exposing a TaskCompletionSource that the caller can await for a bool outcome,
 * plus an optional redirect URL.
 */
using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.User.Core.Actions.ResendVerificationEmail;

public record ResendVerificationEmailActionRequest : IActionResult<bool>
{
    public TaskCompletionSource<bool> Result { get; init; } = new();
    public string? RedirectUrl { get; init; }
}
