/*
 * Holds an account's credential tokens as an immutable list that starts empty.
 */
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Global.Platforms.Models;

public record AccountCredentials
{
    public IImmutableList<CredentialToken> CredentialTokens { get; init; } = ImmutableList<CredentialToken>.Empty;
}
