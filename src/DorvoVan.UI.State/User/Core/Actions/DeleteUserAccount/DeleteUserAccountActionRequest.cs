/*
 * Action record whose Result holds a fresh TaskCompletionSource, so a dispatcher can await a bool
 * outcome.
 */
using System.Diagnostics.CodeAnalysis;
using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.User.Core.Actions.DeleteUserAccount;

[ExcludeFromCodeCoverage]
public record DeleteUserAccountActionRequest : IActionResult<bool>
{
    public TaskCompletionSource<bool> Result { get; init; } = new TaskCompletionSource<bool>();
}
