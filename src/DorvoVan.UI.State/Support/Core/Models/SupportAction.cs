/*
 * Base record for support actions, carrying the target user's email and id plus success and
 * failure callbacks.
 */
namespace DorvoVan.UI.State.Features.Support.Core.Models;

public record SupportAction
{
    public Action<string> OnSuccess { get; init; }
    public Action<string> OnFail { get; init; }
    public string Email { get; init; }
    public string UserId { get; init; }
}
