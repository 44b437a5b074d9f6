/*
 * Action payload holding two required password flags plus a method list and a string-keyed
 * provider map; both collections default to empty, never null, when left unset.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.User.Core.Models;

namespace DorvoVan.UI.State.Features.User.Core.Actions.LoadAuthenticationMethods;

public record LoadAuthenticationMethodsAction
{
    required public bool PasswordEnabled { get; init; }

    required public bool PasswordExists { get; init; }

    public ImmutableList<AuthenticationMethod> AuthenticationMethods { get; init; } =
        ImmutableList<AuthenticationMethod>.Empty;

    public ImmutableDictionary<string, AuthenticationProvider> AuthenticationProviders { get; init; } =
        ImmutableDictionary<string, AuthenticationProvider>.Empty;
}
