/*
 * Local provider model whose strings default to empty. Because it is a class, unlike
 * AuthenticationMethod, it compares by reference.
 */
namespace DorvoVan.UI.State.Features.User.Core.Models;

public class AuthenticationProvider
{
    public string DisplayName { get; init; } = string.Empty;
    public string Provider { get; init; } = string.Empty;
    public bool Enabled { get; init; }

}
