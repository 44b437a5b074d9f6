/*
 * Signals a failed authentication-method load, and carries no data.
 */
using System.Diagnostics.CodeAnalysis;

namespace DorvoVan.UI.State.Features.User.Core.Actions.LoadAuthenticationMethods;

[ExcludeFromCodeCoverage]
public record LoadAuthenticationMethodsFailedAction
{
}
