/*
 * Request-side action record with the same shape, also defaulting its authentication method to an
 * empty instance instead of null.
 */
using DorvoVan.UI.State.Features.User.Core.Models;

namespace DorvoVan.UI.State.Features.User.Core.Actions.RemoveExternalAuthenticationMethod;

public record RemoveExternalAuthenticationMethodRequestAction
{
    public AuthenticationMethod AuthenticationMethod { get; init; } = new();
}
