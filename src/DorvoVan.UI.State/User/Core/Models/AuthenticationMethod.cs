/*
 * Local record of an authentication method. Its three strings default to empty rather than null,
 * and instances compare by value.
 */
namespace DorvoVan.UI.State.Features.User.Core.Models;

public record AuthenticationMethod
{
    public string Email { get; init; } = string.Empty;
    public string Key { get; init; } = string.Empty;
    public string Provider { get; init; } = string.Empty;

}
