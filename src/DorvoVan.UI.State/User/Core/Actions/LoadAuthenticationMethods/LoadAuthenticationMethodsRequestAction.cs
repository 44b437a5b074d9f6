/*
 * Triggers the load effect and carries no data, because the user id comes from the claims in
 * state.
 */
using System.Diagnostics.CodeAnalysis;

namespace DorvoVan.UI.State.Features.User.Core.Actions.LoadAuthenticationMethods;

[ExcludeFromCodeCoverage]
public record LoadAuthenticationMethodsRequestAction
{
}
