/*
 * Requests an agent rename. The caller awaits Result, which the update effect completes with true,
 * with false, or with an exception.
 */
using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.Agent.Core.Actions.UpdateAgentName;

public record UpdateAgentNameActionRequest : IActionResult<bool>
{
    public required string FirstName { get; init; }
    public required string LastName { get; init; }
    public TaskCompletionSource<bool> Result { get; init; } = new();
}
