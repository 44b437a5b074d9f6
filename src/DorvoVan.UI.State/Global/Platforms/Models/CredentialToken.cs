/*
 * One key and value pair, kept in AccountCredentials' token list.
 */
namespace DorvoVan.UI.State.Features.Global.Platforms.Models;

public record CredentialToken
{
    public string Key { get; init; }

    public string Value { get; init; }
}
