/*
 * Request, success and failure actions for resolving an invitation; the caller awaits Result,
 * which the effect completes with true or false.
 */
using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.User.SingleInvitation.Actions.ResolveInvitationWithToken;

public record ResolveInvitationWithTokenActionRequest : IActionResult<bool>
{
    public bool Accepted { get; init; }

    public TaskCompletionSource<bool> Result { get; init; } = new();
}

public record ResolveInvitationWithTokenAction();
public record ResolveInvitationWithTokenRequestFailed();
