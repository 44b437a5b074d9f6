/*
 * Action record carrying one authentication method, which defaults to a new empty instance rather
 * than null.
 */
using DorvoVan.UI.State.Features.User.Core.Models;

namespace DorvoVan.UI.State.Features.User.Core.Actions.RemoveExternalAuthenticationMethod;

public record RemoveExternalAuthenticationMethodAction
{
    public AuthenticationMethod AuthenticationMethod { get; init; } = new();
}
