/*
 * Signals that an SSO edit was skipped or failed, and carries no data.
 */
using System.Diagnostics.CodeAnalysis;

namespace DorvoVan.UI.State.Features.User.Core.Actions.EditRequireSso;

[ExcludeFromCodeCoverage]
public record EditRequireSsoFailedAction
{
}
